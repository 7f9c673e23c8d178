// Stand-in for Unity's Input System package (UnityEngine.InputSystem): actions the host presses, releases and moves.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough,
    }

    // Like Unity's: every enabled copy of an action sees the same device, so the host calls reach all enabled actions
    // of that name. Default interaction: started and performed on press (or when a value leaves zero), performed again on
    // each value change, canceled on release (back to zero). PassThrough: performed on every change, zero included.
    // interactions "Press(behavior=1)" (Press, Release Only): started on press, performed on release. The player's
    // Shoot action needs this: Player does `started += ShootTrue; performed += ShootFalse`, so it fires while held.
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        public readonly string name;
        readonly InputActionType type;
        readonly bool performOnRelease;
        Vector2 value;
        int performedFrame = -1;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null, string interactions = null)
        {
            this.name = name;
            this.type = type;
            performOnRelease = interactions != null && interactions.Replace(" ", "").ToLowerInvariant().Contains("press(behavior=1)");
        }

        // Performed during the current frame.
        public bool triggered => performedFrame == Time.frameCount;

        public void Enable()
        {
            if (!enabledActions.Contains(this))
            {
                enabledActions.Add(this);
            }
        }

        public void Disable()
        {
            enabledActions.Remove(this);
            value = default;
            performedFrame = -1;
        }

        public static void Press(string name) => SetValue(name, new Vector2(1f, 0f));

        public static void Release(string name) => SetValue(name, default);

        public static void SetValue(string name, Vector2 v)
        {
            foreach (InputAction action in enabledActions.ToArray())
            {
                if (action.name == name)
                {
                    action.Change(v);
                }
            }
        }

        void Change(Vector2 v)
        {
            bool was = value.x != 0f || value.y != 0f;
            bool now = v.x != 0f || v.y != 0f;
            value = v;
            if (type == InputActionType.PassThrough)
            {
                Perform();
                return;
            }
            if (!was && now)
            {
                started?.Invoke(new CallbackContext(this));
            }
            if (now && !performOnRelease && (!was || type == InputActionType.Value))
            {
                Perform();
            }
            else if (was && !now)
            {
                if (performOnRelease)
                {
                    Perform();
                }
                else
                {
                    canceled?.Invoke(new CallbackContext(this));
                }
            }
        }

        // The host acts between frames, and Unity handles device input at the start of a frame: the next one.
        void Perform()
        {
            performedFrame = Time.frameCount + 1;
            performed?.Invoke(new CallbackContext(this));
        }

        public struct CallbackContext
        {
            readonly InputAction action;

            internal CallbackContext(InputAction action)
            {
                this.action = action;
            }

            // Vector2 for stick and pointer actions; a float (1 pressed, 0 released) for buttons.
            public T ReadValue<T>() where T : struct
            {
                if (typeof(T) == typeof(float))
                {
                    return (T)(object)action.value.x;
                }
                return (T)(object)action.value;
            }
        }
    }

    public class Gamepad
    {
        public static Gamepad current { get; set; }
    }
}
