// Stand-in for the Unity engine: the engine's own loop (objects in the scene, messages by name, frames,
// coroutines, Invoke, destruction, scene loads and Instantiate's cloning). Internal; the host drives it through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string sceneName = "";
        static string sceneToLoad;
        static AsyncOperation loadOperation;
        internal static int assetDepth;
        static bool deferring;
        const float Epsilon = 1e-4f;

        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int resumeFrame;
            public float resumeTime = float.MinValue, resumeRealtime = float.MinValue;
            public bool endOfFrame;
            public Coroutine waitFor;
            public AsyncOperation waitOperation;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, rate;
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            pending.Clear();
            routines.Clear();
            invocations.Clear();
            doomed.Clear();
            builders.Clear();
            sceneName = "";
            sceneToLoad = null;
            deferring = false;
        }

        internal static IEnumerable<GameObject> Objects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        internal static IEnumerable<Object> ActiveComponents(Type type)
        {
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && c) yield return c;
            }
        }

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) return;
            go.inWorld = true;
            objects.Add(go);
            if (deferring) pending.Add(go);
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        // Calls a method by name, as the engine sends a message; a coroutine method is started. False when absent.
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return false;
            object result = Run(b, m, arg);
            if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            return true;
        }

        internal static object Invoke(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = Find(b.GetType(), name);
            return m == null ? null : Run(b, m, arg);
        }

        static object Run(MonoBehaviour b, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static void Message(MonoBehaviour b, string name)
        {
            if (b) Call(b, name, null);
        }

        // ---- activation ----

        internal static void Awaken(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || !b.gameObject.inWorld || pending.Contains(b.gameObject)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b && b.enabled && b.gameObject.activeInHierarchy && !b.onEnabledCalled)
            {
                b.onEnabledCalled = true;
                Message(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Awaken(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Disable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour b)
        {
            routines.RemoveAll(r => r.owner == b);
            if (!b.onEnabledCalled) return;
            b.onEnabledCalled = false;
            Message(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.gameObject.inWorld || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Awaken(b);
            else if (b.onEnabledCalled)
            {
                b.onEnabledCalled = false;
                Message(b, "OnDisable");
            }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (!go.inWorld) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float time)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.Skip(1).Reverse().ToArray()) DestroyNow(c);
                go.transform.DetachQuietly();
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go);
                return;
            }
            MonoBehaviour b = obj as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                invocations.RemoveAll(i => i.owner == b);
                if (b.awoken) Message(b, "OnDestroy");
            }
            Component component = (Component)obj;
            if (component is Transform && !component.gameObject.destroyed) { DestroyNow(component.gameObject); return; }
            component.destroyed = true;
            if (!(component is Transform)) component.gameObject.components.Remove(component);
        }

        // ---- frames ----

        internal static void Step()
        {
            Time.Advance();
            MonoBehaviour[] live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (!b.started && b && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            // Every frame runs FixedUpdate exactly once, after Start and before Update. Unity
            // instead runs it zero or more times a frame on the fixedDeltaTime schedule, which
            // this stub never reads.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in live)
                    if (b && b.started && b.isActiveAndEnabled) Message(b, message);
            foreach (AI.NavMeshAgent agent in ActiveComponents(typeof(AI.NavMeshAgent))) agent.Step();
            RunRoutines(false);
            foreach (Invocation i in invocations.ToArray())
            {
                if (!i.owner) { invocations.Remove(i); continue; }
                if (Time.time < i.time - Epsilon) continue;
                if (i.rate >= 0) i.time += Math.Max(i.rate, Time.deltaTime);
                else invocations.Remove(i);
                Call(i.owner, i.method, null);
            }
            foreach (MonoBehaviour b in live)
                if (b && b.started && b.isActiveAndEnabled) Message(b, "LateUpdate");
            RunRoutines(true);
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time + Epsilon)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            if (sceneToLoad != null) LoadNow();
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, handle = new Coroutine { owner = owner, routine = routine } };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            r.resumeFrame = 0;
            r.resumeTime = r.resumeRealtime = float.MinValue;
            r.endOfFrame = false;
            r.waitFor = null;
            r.waitOperation = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    r.stack.Clear();
                    break;
                }
                if (!moved) { r.stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator) { r.stack.Push((IEnumerator)current); continue; }
                // Any value not handled below, such as null or WaitForFixedUpdate, resumes in the
                // next frame's coroutine pass after Update. Unity resumes WaitForFixedUpdate after
                // the next FixedUpdate instead.
                r.resumeFrame = Time.frameCount + 1;
                if (current is WaitForSeconds) r.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
                else if (current is WaitForSecondsRealtime) r.resumeRealtime = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)current).seconds;
                else if (current is WaitForEndOfFrame) { r.endOfFrame = true; r.resumeFrame = Time.frameCount; }
                else if (current is Coroutine) r.waitFor = (Coroutine)current;
                else if (current is AsyncOperation) r.waitOperation = (AsyncOperation)current;
                return;
            }
            r.handle.done = true;
            routines.Remove(r);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.endOfFrame != endOfFrame || Time.frameCount < r.resumeFrame) continue;
                if (Time.time < r.resumeTime - Epsilon || Time.realtimeSinceStartup < r.resumeRealtime - Epsilon) continue;
                if (r.waitFor != null && !r.waitFor.done) continue;
                if (r.waitOperation != null && !r.waitOperation.isDone) continue;
                Advance(r);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, object which)
        {
            routines.RemoveAll(r => r.owner == owner && (which == null || r.handle == which
                || r.handle.routine == which || (which is string && r.handle.methodName == (string)which)));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName)
        {
            Coroutine c = StartCoroutine(owner, (IEnumerator)Invoke(owner, methodName, null));
            if (c != null) c.methodName = methodName;
            return c;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => i.owner == owner && i.method == method);
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(string name)
        {
            sceneToLoad = name;
            return loadOperation = new AsyncOperation();
        }

        static void LoadNow()
        {
            string name = sceneToLoad;
            AsyncOperation operation = loadOperation;
            sceneToLoad = null;
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(go);
            sceneName = name;
            Action build;
            // A name with no builder still replaces the current scene, with an empty one. Unity
            // instead logs an error and keeps the current scene when the named scene is not in the
            // build.
            if (builders.TryGetValue(name, out build)) Build(build);
            else Debug.Log("Scene '" + name + "' has no builder here: it loads empty.");
            operation.finished = true;
        }

        // Runs a builder as a scene load does: objects made inside wake only when all are in place.
        internal static void Build(Action build)
        {
            deferring = true;
            try { build(); }
            finally { deferring = false; }
            GameObject[] made = pending.ToArray();
            pending.Clear();
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            assetDepth++;
            GameObject copy;
            try { copy = CloneTree(source, map); }
            finally { assetDepth--; }
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParentQuietly(parent);
            else
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            foreach (GameObject go in map.Values.OfType<GameObject>()) Register(go);
            if (copy.activeInHierarchy && !deferring) Activate(copy);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActiveQuietly(source.activeSelf);
            map[source] = copy;
            if (source.transform.GetType() != typeof(Transform)) copy.AddComponent(source.transform.GetType());
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentQuietly(copy.transform);
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                object value;
                if (TryCopy(f.GetValue(from), map, out value)) f.SetValue(to, value);
            }
        }

        // Copies a serialized value as the engine does: references into the cloned tree point at the clones.
        static bool TryCopy(object value, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            // A null value stays null here. Unity's serializer instead gives a public field of a
            // [Serializable] class type a new default instance in the clone.
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object)
            {
                object mapped;
                if (map.TryGetValue(value, out mapped)) copy = mapped;
                return true;
            }
            if (value is Array)
            {
                var array = (Array)value;
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    if (TryCopy(array.GetValue(i), map, out item)) result.SetValue(item, i);
                }
                copy = result;
                return true;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object element in (IList)value)
                {
                    object item;
                    TryCopy(element, map, out item);
                    list.Add(item);
                }
                copy = list;
                return true;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
            {
                copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
