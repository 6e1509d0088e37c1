// Stands in for Unity's UnityEngine.Events (UnityEvent, UnityAction; persistent listeners are the inspector wiring).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
        List<object> arguments = new List<object>();

        public void AddPersistentListener(Object target, string methodName) => AddPersistentListener(target, methodName, null);

        /// <summary>A listener with one inspector-set argument (e.g. GameObject.SetActive(true)); null means none.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistent.Add(new KeyValuePair<Object, string>(target, methodName));
            arguments.Add(argument);
        }

        internal UnityEventBase CloneRemapped(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            for (int i = 0; i < persistent.Count; i++)
                copy.AddPersistentListener(map(persistent[i].Key), persistent[i].Value, arguments[i]);
            return copy;
        }

        protected void InvokePersistent()
        {
            for (int i = 0; i < persistent.Count; i++)
            {
                var p = persistent[i];
                if (p.Key == null) continue;
                // A null argument makes this look up a parameterless method. For an
                // object-argument listener set to None, Unity still calls the one-parameter method
                // with null. Here such a listener reaches a parameterless overload or nothing.
                object[] args = arguments[i] == null ? null : new[] { arguments[i] };
                Type[] types = arguments[i] == null ? Type.EmptyTypes : new[] { arguments[i].GetType() };
                for (Type t = p.Key.GetType(); t != null; t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(p.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                    if (m == null) continue;
                    m.Invoke(p.Key, BindingFlags.DoNotWrapExceptions, null, args, null);
                    break;
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();

        public void Invoke()
        {
            InvokePersistent();
            foreach (var call in calls.ToArray()) call();
        }
    }
}
