// Stand-in for UnityEngine.Events' UnityAction and UnityEvent: the listeners are kept in order and
// called on Invoke. A host adds them while it builds a scene, so they stand for the scene file's
// persistent OnClick entries, and GetPersistentEventCount and GetPersistentMethodName report them.
using System.Collections.Generic;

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
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        public int GetPersistentEventCount()
        {
            return calls.Count;
        }

        public string GetPersistentMethodName(int index)
        {
            return calls[index].Method.Name;
        }
    }
}
