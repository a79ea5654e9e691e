// The start: the engine's part for the game's scripts. It registers the scene builders, loads MenusScene,
// then reads typed lines, each followed by one frame:
//   call <Component>[@<Object>] <Method> [args...]
//                                         call a public method on the first active object holding the component
//                                         (or on the named object's), as a button press would
//   trigger <Object> <Tag>                deliver OnTriggerEnter to the named object from a collider with the tag
//   wait <seconds>                        run frames for that much game time
//   show                                  print the scene, the game state and the active objects with their texts
//   quit                                  (or end of input)
// It exits with 1 if a line failed or a script threw.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main()
    {
        bool failed = false;
        Scenes.Register();
        SceneManager.LoadScene("MenusScene");
        Host.Step(2);
        Console.WriteLine("Scene " + SceneManager.GetActiveScene().name + ". Type: call, trigger, wait, show, quit.");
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
        object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        m.Invoke(target, values);
    }

    // As the physics engine would when the tagged object walks in: the object's own collider if it has one.
    static void Trigger(string objectName, string tag)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null) throw new ArgumentException("no active object " + objectName);
        Collider other = GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null);
        if (other == null)
        {
            var visitor = new GameObject(tag) { tag = tag };
            other = visitor.AddComponent<BoxCollider>();
            UnityEngine.Object.Destroy(visitor);
        }
        target.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
    }

    static void Show()
    {
        GameManager manager = GameManager.Instance;
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (manager ? ", state " + manager.GetCurrentGameState() : ""));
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
