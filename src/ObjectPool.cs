/*
 * Keeps inactive instances of one prefab on a stack under a parent, filled up front to the initial
 * capacity. Pop adds one instance when the stack is empty, calls OnPop and records the item as in
 * use. Push deactivates the item, stacks it and drops it from the in-use list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    public ObjectPoolData data;
    public GameObject parent;
    Stack<APoolable> stack;
    List<APoolable> itemsInUse;

    public ObjectPool(ObjectPoolData data, GameObject parent)
    {
        this.data = data;
        this.parent = parent;
        stack = new Stack<APoolable>(data.initialCapacity);
        itemsInUse = new List<APoolable>();
        for (int i = 0; i < data.initialCapacity; i++)
        {
            AddInstance();
        }
    }

    public virtual void Push(APoolable item)
    {
        item.gameObject.SetActive(false);
        stack.Push(item);
        itemsInUse.Remove(item);
    }

    public virtual APoolable Pop()
    {
        if (stack.Count == 0)
        {
            AddInstance();
        }

        var item = stack.Pop();
        item.OnPop();
        itemsInUse.Add(item);
        return item;
    }

    void AddInstance()
    {
        var item = Object.Instantiate(data.prefab, parent.transform);
        item.gameObject.SetActive(false);
        // The back-link lets the item's ReturnToPool push it here.
        item.Pool = this;
        stack.Push(item);
    }
}
