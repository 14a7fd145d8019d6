/*
 * Lets code without its own MonoBehaviour start and stop coroutines on a given one, and run an
 * action once at the end of the current frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineProvider
{
   readonly MonoBehaviour monoBehaviour;

   public CoroutineProvider(MonoBehaviour monoBehaviour)
   {
      this.monoBehaviour = monoBehaviour;
   }

   public Coroutine StartCoroutine(IEnumerator enumerator)
   {
      return monoBehaviour.StartCoroutine(enumerator);
   }

   /// <summary>
   /// Unity stops only a coroutine that was started with this same enumerator instance.
   /// </summary>
   public void StopCoroutine(IEnumerator coroutine)
   {
      monoBehaviour.StopCoroutine(coroutine);
   }

   public void RunInEndOfFrame(Action action)
   {
      StartCoroutine(RunInEndOfFrameInternal(action));
   }

   IEnumerator RunInEndOfFrameInternal(Action action)
   {
      yield return new WaitForEndOfFrame();

      action();
   }
}
