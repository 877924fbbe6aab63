// Stand-in for the Heyzap ads SDK (no ad network here): one ad slot; Fetch makes an ad available, Show uses it up
// and reports the given display states at once.
using System;

namespace Heyzap
{
    class HZAdSlot
    {
        const string Tag = "default";
        public Action<string, string> listener;
        bool available;

        public void Fetch()
        {
            available = true;
            listener?.Invoke("available", Tag);
        }

        public bool IsAvailable() => available;

        public void Show(string log, params string[] states)
        {
            if (!available)
            {
                listener?.Invoke("failed", Tag);
                return;
            }
            available = false;
            UnityEngine.Debug.Log(log);
            foreach (string state in states)
                listener?.Invoke(state, Tag);
        }
    }
}
