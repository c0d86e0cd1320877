// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent / UnityEvent<T0> (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners are runtime-only: Instantiate does not copy them (the list is NonSerialized and made on first use).
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> m_Listeners;

        List<UnityAction> Listeners
        {
            get
            {
                if (m_Listeners == null)
                {
                    m_Listeners = new List<UnityAction>();
                }
                return m_Listeners;
            }
        }

        public void AddListener(UnityAction call)
        {
            if (call != null)
            {
                Listeners.Add(call);
            }
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        // A listener may add or remove listeners while running; this call still runs the ones present when it began.
        public void Invoke()
        {
            foreach (UnityAction call in Listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> m_Listeners;

        List<UnityAction<T0>> Listeners
        {
            get
            {
                if (m_Listeners == null)
                {
                    m_Listeners = new List<UnityAction<T0>>();
                }
                return m_Listeners;
            }
        }

        public void AddListener(UnityAction<T0> call)
        {
            if (call != null)
            {
                Listeners.Add(call);
            }
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in Listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
