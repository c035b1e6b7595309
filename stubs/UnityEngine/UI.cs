// A stand-in for the Unity engine (not Unity's code): the UI widgets and pointer events that the game uses.
using System;

namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        private bool _isOn = true;

        // Called with the new value whenever isOn changes, as the scene wires it.
        public event Action<bool> onValueChanged;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                {
                    return;
                }
                _isOn = value;
                if (onValueChanged != null)
                {
                    onValueChanged(value);
                }
            }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public RaycastResult pointerCurrentRaycast;
    }

    public struct RaycastResult
    {
        public Vector3 worldPosition;
    }
}
