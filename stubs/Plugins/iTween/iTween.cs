// Stand-in for the iTween plugin: a tween applies its end value at once; time and easing are ignored.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
    public enum EaseType { easeInOutCubic }

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.position;
        if (args.ContainsKey("x")) p.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) p.y = Convert.ToSingle(args["y"]);
        target.transform.position = p;
    }

    // The end of a MoveFrom is where the object already stands, so nothing moves.
    public static void MoveFrom(GameObject target, Hashtable args)
    {
    }
}
