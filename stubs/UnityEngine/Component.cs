// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject
        {
            get { return attachedTo; }
            internal set { attachedTo = value; }
        }

        public Transform transform { get { return attachedTo.transform; } }

        public override string name
        {
            get { return attachedTo.name; }
            set { attachedTo.name = value; }
        }

        public string tag
        {
            get { return attachedTo.tag; }
            set { attachedTo.tag = value; }
        }

        public bool CompareTag(string value) { return attachedTo.CompareTag(value); }

        public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }
        public Component GetComponent(string type) { return attachedTo.GetComponent(type); }
        public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }
        public T[] GetComponents<T>() { return attachedTo.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return attachedTo.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return attachedTo.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return attachedTo.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return attachedTo.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return attachedTo.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return attachedTo.GetComponentsInParent<T>(); }

        public void SendMessage(string methodName) { attachedTo.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { attachedTo.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { attachedTo.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                World.EnabledChanged(this);
            }
        }

        /// <summary>
        /// isActiveAndEnabled is internal here, while Unity's Behaviour exposes it as a public
        /// property.
        /// </summary>
        internal bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return World.StartCoroutine(this, (IEnumerator)World.Invoke(this, methodName, null));
        }

        public void StopCoroutine(IEnumerator routine) { World.StopCoroutines(this, routine); }
        public void StopCoroutine(Coroutine routine) { World.StopCoroutines(this, routine); }
        public void StopCoroutine(string methodName) { World.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { World.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { World.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return World.IsInvoking(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;
        public bool isDone { get { return finished; } }
        /// <summary>
        /// progress here is 0 until the operation finishes and 1 after it, while Unity's
        /// AsyncOperation reports the fraction loaded in between.
        /// </summary>
        public float progress { get { return finished ? 1f : 0f; } }
    }
}
