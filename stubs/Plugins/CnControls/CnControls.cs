// Stand-in for the CnControls plugin: axes and buttons read the values set on the registered VirtualAxis and VirtualButton; the on-screen controls draw nothing.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public class VirtualAxis
    {
        public readonly string Name;
        public float Value;

        public VirtualAxis(string name)
        {
            Name = name;
        }
    }

    // The host's way to press the game's on-screen buttons; a press is "down" for the frame after it.
    public class VirtualButton
    {
        public readonly string Name;
        internal bool IsPressed { get; private set; }
        internal int pressedFrame = -1;

        public VirtualButton(string name)
        {
            Name = name;
        }

        public void Press()
        {
            IsPressed = true;
            pressedFrame = Time.frameCount;
        }

        public void Release()
        {
            IsPressed = false;
        }
    }

    public static class CnInputManager
    {
        static readonly List<VirtualAxis> axes = new List<VirtualAxis>();
        static readonly List<VirtualButton> buttons = new List<VirtualButton>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            axes.Add(axis);
        }

        public static void RegisterVirtualButton(VirtualButton button)
        {
            buttons.Add(button);
        }

        public static void UnregisterVirtualAxis(VirtualAxis axis)
        {
            axes.Remove(axis);
        }

        internal static void UnregisterVirtualButton(VirtualButton button)
        {
            buttons.Remove(button);
        }

        // The first non-zero value among the axes of that name.
        public static float GetAxis(string name)
        {
            foreach (VirtualAxis a in axes)
                if (a.Name == name && a.Value != 0) return a.Value;
            return 0;
        }

        public static bool GetButton(string name)
        {
            foreach (VirtualButton b in buttons)
                if (b.Name == name && b.IsPressed) return true;
            return false;
        }

        public static bool GetButtonDown(string name)
        {
            foreach (VirtualButton b in buttons)
                if (b.Name == name && b.IsPressed && b.pressedFrame + 1 == Time.frameCount) return true;
            return false;
        }
    }

    // The on-screen stick: its two axes count while it is enabled; the host holds it at a value.
    public class SimpleJoystick : MonoBehaviour
    {
        public VirtualAxis HorizontalAxis { get; private set; }
        public VirtualAxis VerticalAxis { get; private set; }

        void OnEnable()
        {
            HorizontalAxis = HorizontalAxis ?? new VirtualAxis("Horizontal");
            VerticalAxis = VerticalAxis ?? new VirtualAxis("Vertical");
            CnInputManager.RegisterVirtualAxis(HorizontalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        // Hidden, the stick is let go.
        void OnDisable()
        {
            HorizontalAxis.Value = VerticalAxis.Value = 0;
            CnInputManager.UnregisterVirtualAxis(HorizontalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
        }
    }

    // An on-screen button: its VirtualButton, named ButtonName, counts while it is enabled; the host holds it.
    public class SimpleButton : MonoBehaviour
    {
        public string ButtonName;
        public VirtualButton Button { get; private set; }

        void OnEnable()
        {
            Button = Button ?? new VirtualButton(ButtonName);
            CnInputManager.RegisterVirtualButton(Button);
        }

        void OnDisable()
        {
            Button.Release();
            CnInputManager.UnregisterVirtualButton(Button);
        }
    }

    public class Touchpad : MonoBehaviour
    {
    }
}
