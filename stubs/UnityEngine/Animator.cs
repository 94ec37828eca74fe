// Stands in for the Unity engine: Animator. It plays nothing; it keeps the last trigger and the bools,
// and sends a clip's animation events to its object a set time after their trigger.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<(string trigger, float delay, string method)> events = new List<(string, float, string)>();
        readonly List<(float left, string method)> pending = new List<(float, string)>();

        /// <summary>
        /// Not Unity's API: the last trigger set.
        /// </summary>
        public string lastTrigger { get; private set; }

        /// <summary>
        /// Not Unity's API: stands for an animation event on the clip that the trigger plays; the
        /// method is sent to this object delay seconds after the trigger.
        /// </summary>
        public void AddEvent(string trigger, float delay, string method)
        {
            events.Add((trigger, delay, method));
        }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            foreach (var animationEvent in events)
                if (animationEvent.trigger == name) pending.Add((animationEvent.delay, animationEvent.method));
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        void Update()
        {
            for (int i = 0; i < pending.Count; i++)
            {
                var due = (left: pending[i].left - Time.deltaTime, pending[i].method);
                pending[i] = due;
                if (due.left > 0.0001f) continue;
                pending.RemoveAt(i--);
                gameObject.SendMessage(due.method);
            }
        }
    }
}
