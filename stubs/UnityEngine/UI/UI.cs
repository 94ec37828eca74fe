// Stands in for the Unity engine's UI: Text, Image, Button and GridLayoutGroup, and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }

        /// <summary>
        /// A copy for an instantiated object: a call whose target is mapped (a component of the
        /// original) is pointed at the copy's.
        /// </summary>
        internal UnityEvent Copy(Func<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in calls)
                copy.calls.Add(call.Target == null ? call : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(call.Target), call.Method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    /// <summary>
    /// While enabled, places its active RectTransform children each frame in rows of
    /// constraintCount, from its own position: left to right, then top to bottom (y falling).
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public int constraintCount = 2;

        void Update()
        {
            Vector3 origin = transform.position;
            int cell = 0;
            foreach (Transform child in transform)
            {
                if (!(child is RectTransform) || !child.gameObject.activeInHierarchy) continue;
                child.position = new Vector3(origin.x + cell % constraintCount * (cellSize.x + spacing.x), origin.y - cell / constraintCount * (cellSize.y + spacing.y), origin.z);
                cell++;
            }
        }
    }
}
