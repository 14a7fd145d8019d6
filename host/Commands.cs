using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine player's part: registers the scenes and popup prefabs, loads "Loading", runs
/// frames and feeds the commands (wait, click, down, move, up, drag, show, quit), one a line.
/// </summary>
public class GameHost
{
    /// <summary>
    /// The wait command turns seconds into frames at this rate, so "wait 0.5" runs 30 frames.
    /// </summary>
    private const int FramesPerSecond = 60;
    /// <summary>
    /// The least number of words each command takes after its name; a line needs one more word than
    /// this. click joins all its words into one name, and down and up take an optional fourth word
    /// naming the target.
    /// </summary>
    private static readonly Dictionary<string, int> ArgumentCounts = new Dictionary<string, int>
    {
        { "wait", 1 }, { "click", 1 }, { "down", 2 }, { "move", 2 }, { "up", 2 }, { "drag", 3 }, { "show", 0 }, { "quit", 0 },
    };

    private bool quit;

    public GameHost(bool debug = false, int? seed = null, string prefsFile = null)
    {
        Player.Reset();
        Debug.isDebugBuild = debug;
        // Without a seed the random state is left as it is.
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        if (prefsFile != null)
        {
            PlayerPrefs.FilePath = prefsFile;
        }
        SceneManager.Register("Loading", LoadingScene.Build);
        SceneManager.Register("Menu", MenuScene.Build);
        SceneManager.Register("Action", ActionScene.Build);
        Popups.Register();
        // One frame runs after loading, so "Loading" has had a frame before the first command
        // arrives.
        SceneManager.LoadScene("Loading");
        Player.RunFrame();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Execute(string line)
    {
        // After quit every line is ignored and still returns false.
        if (quit)
        {
            return false;
        }
        // A null separator splits on any whitespace, and dropping empty entries lets runs of
        // spaces count as one. A blank line ends up with no words and is skipped.
        var args = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0)
        {
            return true;
        }
        // Numbers: wait's seconds, the pointer's X Y, the drag's DX DY.
        var numbers = args.Skip(args[0] == "drag" ? 2 : 1).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        // Unknown commands and lines with too few words print "? " and the line, and play goes on.
        // click is not checked for numbers because its words are a name. drag checks only DX and
        // DY, and down and up check only X and Y, so their name words never count as bad numbers.
        if (!ArgumentCounts.TryGetValue(args[0], out var count) || args.Length <= count
            || (args[0] != "click" && numbers.Take(args[0] == "drag" ? 2 : count).Any(float.IsNaN)))
        {
            Console.WriteLine("? " + line);
            return true;
        }

        switch (args[0])
        {
            case "wait":
                // Zero or negative seconds run no frame; Math.Round rounds halves to even.
                for (int i = (int)Math.Round(numbers[0] * FramesPerSecond); i > 0; i--)
                {
                    Player.RunFrame();
                }
                break;
            case "click":
                // Rejoining with single spaces lets names that contain spaces be clicked.
                Click(string.Join(" ", args.Skip(1)));
                break;
            case "move":
                // Only moves the pointer; no handler hears about it.
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                break;
            case "down":
            case "up":
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                // With no fourth word the press goes to the input handler's object, and that name
                // is a single word.
                Press(args[0] == "down", args.Length > 3 ? Find(args[3]) : Game.InputHandler.gameObject);
                break;
            case "drag":
                Drag(Find(args[1]), new Vector2(numbers[0], numbers[1]));
                break;
            case "show":
                Show();
                break;
            case "quit":
                Player.Quit();
                quit = true;
                return false;
        }
        return true;
    }

    /// <summary>
    /// An interactable Button takes the click by itself. Otherwise every other enabled click
    /// handler gets it, so a disabled Button never fires but its neighbours still do. An unknown
    /// name reaches no handler.
    /// </summary>
    private static void Click(string name)
    {
        var go = Find(name);
        var button = go == null ? null : go.GetComponent<Button>();
        if (button != null && button.interactable)
        {
            Call(() => button.onClick.Invoke());
            return;
        }
        foreach (var handler in Handlers<IPointerClickHandler>(go).Where(h => !ReferenceEquals(h, button)))
        {
            Call(() => handler.OnPointerClick(new PointerEventData { position = Input.mousePosition }));
        }
    }

    /// <summary>
    /// All handlers receive the same event object.
    /// </summary>
    private static void Press(bool down, GameObject go)
    {
        var pointer = new PointerEventData { position = Input.mousePosition };
        if (down)
        {
            Handlers<IPointerDownHandler>(go).ForEach(h => Call(() => h.OnPointerDown(pointer)));
        }
        else
        {
            Handlers<IPointerUpHandler>(go).ForEach(h => Call(() => h.OnPointerUp(pointer)));
        }
    }

    /// <summary>
    /// The drag arrives in one step that carries the whole delta. The pointer is moved before
    /// OnDrag, so handlers that read Input see the end point, and the end event carries no delta.
    /// </summary>
    private static void Drag(GameObject go, Vector2 delta)
    {
        var start = (Vector2)Input.mousePosition;
        var pointer = new PointerEventData { position = start };
        foreach (var handler in Handlers<IBeginDragHandler>(go))
        {
            Call(() => handler.OnBeginDrag(pointer));
        }
        pointer = new PointerEventData { position = start + delta, delta = delta };
        Input.mousePosition = pointer.position;
        foreach (var handler in Handlers<IDragHandler>(go))
        {
            Call(() => handler.OnDrag(pointer));
        }
        pointer = new PointerEventData { position = start + delta };
        foreach (var handler in Handlers<IEndDragHandler>(go))
        {
            Call(() => handler.OnEndDrag(pointer));
        }
    }

    /// <summary>Calls a handler as the event system does: what it throws is logged and play goes on.</summary>
    private static void Call(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
        }
    }

    /// <summary>The enabled components on the object that take this kind of event.</summary>
    private static List<T> Handlers<T>(GameObject go)
    {
        if (go == null)
        {
            return new List<T>();
        }
        // Components with no enabled flag always count; disabled Behaviours never do.
        return go.GetComponents<Component>().Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToList();
    }

    /// <summary>
    /// The active object of that name, the open popup's first; else a clickable one whose own or
    /// child Text reads the name (the language items are clones named alike). While a popup is open
    /// its fade covers the rest; an object scaled to zero, or under one, is not there.
    /// </summary>
    private static GameObject Find(string name)
    {
        // Popup objects come first, so they win over scene objects with the same name. While the
        // fade is up, nothing outside the popup layer is searched.
        var all = Active(LoadingScene.PopupLayer, 0);
        if (!LoadingScene.PopupFade.activeSelf)
        {
            // An object can appear in both root lists, but only the first match is used.
            all = all.Concat(Player.SceneRoots.SelectMany(r => Active(r.transform, 0))).Concat(Player.AllRoots.SelectMany(r => Active(r.transform, 0)));
        }
        var shown = all.Select(e => e.go).Where(go => go.transform.lossyScale.x != 0 && go.transform.lossyScale.y != 0).ToList();
        // An exact name anywhere in the list beats a text match. A text match needs a Button or a
        // click handler on the object itself.
        var found = shown.FirstOrDefault(go => go.name == name)
            ?? shown.FirstOrDefault(go => (go.GetComponent<Button>() != null || Handlers<IPointerClickHandler>(go).Count > 0)
                && go.GetComponentsInChildren<Text>().Any(t => t.text == name));
        if (found == null)
        {
            Console.WriteLine("no object " + name);
        }
        return found;
    }

    /// <summary>The object and its active descendants, depth first, with their depth.</summary>
    private static IEnumerable<(GameObject go, int depth)> Active(Transform t, int depth)
    {
        // An inactive object ends the walk, so its whole subtree is left out. Depth counts from
        // where the walk starts.
        if (t == null || !t.gameObject.activeInHierarchy)
        {
            yield break;
        }
        yield return (t.gameObject, depth);
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (var e in Active(t.GetChild(i), depth + 1))
            {
                yield return e;
            }
        }
    }

    private static void Show()
    {
        Console.WriteLine("state " + Game.StateManager.CurrentState);
        // The last active popup in sibling order is the one drawn over the rest.
        var popup = LoadingScene.PopupLayer.Cast<Transform>().Select(c => c.GetComponent<GenericPopup>())
            .LastOrDefault(p => p != null && p.gameObject.activeSelf);
        Console.WriteLine("popup " + (popup == null ? "none" : popup.GetType().Name));
        // Unlike Find, this lists only scene roots and popups. Each level of depth indents by two
        // spaces.
        foreach (var (go, depth) in Player.SceneRoots.SelectMany(r => Active(r.transform, 0))
            .Concat(LoadingScene.PopupLayer.Cast<Transform>().SelectMany(c => Active(c, 0))))
        {
            Console.WriteLine(new string(' ', 2 * depth) + go.name + Describe(go));
        }
    }

    /// <summary>What a player sees of an object.</summary>
    private static string Describe(GameObject go)
    {
        var s = "";
        var text = go.GetComponent<Text>();
        if (text != null)
        {
            // Newlines are escaped so each object stays on one output line.
            s += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        }
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            s += " sprite=" + image.sprite.name;
        }
        var graphic = go.GetComponent<Graphic>();
        // Full opacity prints nothing.
        if (graphic != null && graphic.color.a < 1)
        {
            s += " opacity=" + Format(graphic.color.a);
        }
        var button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            s += " disabled";
        }
        var group = go.GetComponent<CanvasGroup>();
        if (group != null)
        {
            // Group alpha is printed even at 1.
            s += " alpha=" + Format(group.alpha);
        }
        var scrollRect = go.GetComponent<ScrollRect>();
        if (scrollRect != null)
        {
            s += " scroll=(" + Format(scrollRect.content.anchoredPosition.x) + ", " + Format(scrollRect.content.anchoredPosition.y) + ")";
        }
        // Only objects with a 2D collider print their world position.
        if (go.GetComponent<Collider2D>() != null)
        {
            s += " pos=(" + Format(go.transform.position.x) + ", " + Format(go.transform.position.y) + ")";
        }
        return s;
    }

    private static string Format(float f)
    {
        // Whatever rounds to zero reads 0.00, not -0.00.
        return (Math.Abs(f) < 0.005f ? 0f : f).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
