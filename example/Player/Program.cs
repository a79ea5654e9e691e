// The start: the engine's part for the game's scripts. It registers the scene builders, loads MenusScene,
// then reads typed lines, each followed by one frame:
//   call <Component>[@<Object>] <Method> [args...]
//                                         call a public method on the first active object holding the component
//                                         (or on the named object's), as a button press would; an argument that the
//                                         method takes as an object names it (Parent/Child where names repeat)
//   trigger <Object> <Tag>[@<Object>]     deliver OnTriggerEnter to the named object from a collider with the tag
//                                         (the tagged object of that name, or under it)
//   stick <x> <y>                         hold the on-screen stick at a value (stick 0 0 lets it go)
//   hold <Button>, release <Button>       hold or let go a named on-screen button
//   tap <Object>                          tap a toggle: it flips and calls what the scene wired to it
//   drag <Piece> <Slot>                   drag a piece onto a slot: the drag events and the 2D trigger over the slot
//   wait <seconds>                        run frames for that much game time
//   show                                  print the scene, the game state, where the player stands and the active
//                                         objects with their texts
//   quit                                  (or end of input)
// It exits with 1 if a line failed or a script threw.
using System;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        bool failed = false;
        Scenes.Register();
        SceneManager.LoadScene("MenusScene");
        Host.Step(2);
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ". Type: call, trigger, stick, hold, release, tap, drag, wait, show, quit.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            if (words[0] == "quit") break;
            try { Run(words); }
            catch (Exception e)
            {
                failed = true;
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            Host.Step();
        }
        PlayerPrefs.Save();
        return failed || Host.Exceptions.Count > 0 ? 1 : 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call": Call(words[1], words[2], words.Skip(3).ToArray()); break;
            case "trigger": Trigger(words[1], words[2]); break;
            case "stick":
                SimpleJoystick stick = UnityEngine.Object.FindObjectOfType<SimpleJoystick>();
                if (stick == null) throw new ArgumentException("no active stick");
                stick.HorizontalAxis.Value = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                stick.VerticalAxis.Value = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
                break;
            case "hold":
                SimpleButton button = UnityEngine.Object.FindObjectsOfType<SimpleButton>().FirstOrDefault(b => b.ButtonName == words[1]);
                if (button == null) throw new ArgumentException("no active button " + words[1]);
                button.Button.Press();
                break;
            case "release": // a button that the game has hidden meanwhile was let go then
                foreach (SimpleButton b in UnityEngine.Object.FindObjectsOfType<SimpleButton>().Where(b => b.ButtonName == words[1])) b.Button.Release();
                break;
            case "tap":
                UnityEngine.UI.Toggle toggle = Named(words[1], typeof(UnityEngine.UI.Toggle)).GetComponent<UnityEngine.UI.Toggle>();
                toggle.isOn = !toggle.isOn;
                break;
            case "drag": Drag(words[1], words[2]); break;
            case "wait": Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    // As a button press would: the first active object holding the component (or the named one) gets the call.
    static void Call(string component, string method, string[] args)
    {
        string[] parts = component.Split('@');
        Component target = UnityEngine.Object.FindObjectsOfType<Component>()
            .FirstOrDefault(c => c.GetType().Name == parts[0] && (parts.Length == 1 || c.name == parts[1]));
        if (target == null) throw new ArgumentException("no active " + component);
        MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null) throw new ArgumentException(component + " has no public " + method + " taking " + args.Length + " arguments");
        object[] values = m.GetParameters().Select((p, i) => Value(args[i], p.ParameterType)).ToArray();
        m.Invoke(target, values);
    }

    // As a scene's button passes what is set on it: a number, text or enum name, or else the named object (or its
    // component of the parameter's type).
    static object Value(string arg, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type.IsPrimitive || type == typeof(string)) return Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        GameObject named = Named(arg, type);
        return type == typeof(GameObject) ? (object)named : named.GetComponent(type);
    }

    // The first active object whose name, or path ending (Parent/Child), is the one given, holding a component of the type.
    static GameObject Named(string path, Type type)
    {
        GameObject found = UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => EndsWith(g.transform, path)
            && (type == typeof(GameObject) || g.GetComponent(type) != null));
        if (found == null) throw new ArgumentException("no active " + path + (type == typeof(GameObject) ? "" : " with a " + type.Name));
        return found;
    }

    static bool EndsWith(Transform t, string path)
    {
        foreach (string name in path.Split('/').Reverse())
        {
            if (t == null || t.name != name) return false;
            t = t.parent;
        }
        return true;
    }

    // As a finger does: the drag begins on the piece, moves it over the slot, where the engine reports the 2D trigger,
    // and ends there.
    static void Drag(string pieceName, string slotName)
    {
        GameObject piece = Named(pieceName, typeof(IDragHandler));
        GameObject slot = Named(slotName, typeof(Collider2D));
        var pointer = new PointerEventData { position = slot.transform.position };
        foreach (IBeginDragHandler handler in piece.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(pointer);
        foreach (IDragHandler handler in piece.GetComponents<IDragHandler>()) handler.OnDrag(pointer);
        piece.SendMessage("OnTriggerEnter2D", slot.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        foreach (IEndDragHandler handler in piece.GetComponents<IEndDragHandler>()) handler.OnEndDrag(pointer);
    }

    // As the physics engine would when the tagged object walks in: the object's own collider if it has one. Tag@Name
    // takes the tagged object of that name, or under an object of that name.
    static void Trigger(string objectName, string tagAndName)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null) throw new ArgumentException("no active object " + objectName);
        string[] parts = tagAndName.Split('@');
        string tag = parts[0];
        Collider other = GameObject.FindGameObjectsWithTag(tag).Where(g => parts.Length == 1 || Under(g.transform, parts[1]))
            .Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null);
        if (other == null && parts.Length > 1) throw new ArgumentException("no active " + tagAndName);
        if (other == null)
        {
            var visitor = new GameObject(tag) { tag = tag };
            other = visitor.AddComponent<BoxCollider>();
            UnityEngine.Object.Destroy(visitor);
        }
        target.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
    }

    static bool Under(Transform t, string name)
    {
        for (; t != null; t = t.parent)
            if (t.name == name) return true;
        return false;
    }

    static void Show()
    {
        GameManager manager = GameManager.Instance;
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (manager ? ", state " + manager.GetCurrentGameState() : ""));
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null) Console.WriteLine("player at " + player.transform.position);
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            Print(root.transform, 1);
    }

    static void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        string text = t.GetComponent<UnityEngine.UI.Text>()?.text ?? t.GetComponent<UILabel>()?.text;
        Console.WriteLine(new string(' ', depth * 2) + t.name + (string.IsNullOrEmpty(text) ? "" : ": \"" + text.Replace("\n", " ") + "\""));
        foreach (Transform child in t) Print(child, depth + 1);
    }
}
