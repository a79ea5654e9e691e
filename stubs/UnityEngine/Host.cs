// Stand-in for the Unity engine: the host's part, outside Unity's API. The engine's player loop, scene
// loading and input devices are driven from here by the start program and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        // Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, destruction, scene load.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) World.Step();
        }

        // Runs frames until the given seconds of unscaled time have passed.
        public static void Run(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / Time.step - 1e-4)));
        }

        public static void RegisterScene(string name, Action build)
        {
            World.builders[name] = build;
        }

        // Builds objects as a scene load does: Awake and OnEnable run once all of them are in place.
        public static void Build(Action build)
        {
            World.Build(build);
        }

        // Destroys every object, clears time, the tilt and scene builders, and reloads the prefs from their folder.
        public static void Reset()
        {
            World.Reset();
            Debug.exceptions.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Random.source = new System.Random(0);
        }

        public static List<Exception> Exceptions { get { return Debug.exceptions; } }

        public static void SetAcceleration(Vector3 tilt) { Input.acceleration = tilt; }
    }
}
