// Stand-in for the Heyzap ads SDK (no ad network here): one ad slot; Fetch makes an ad available, Show uses it up.
// A full-screen ad pauses the app while it shows; closing it resumes the app before its closing states arrive,
// as the network's queued messages reach a phone's game after the resume.
using System;
using UnityEngine;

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

        public void Show(string log, params string[] closing)
        {
            if (!available)
            {
                listener?.Invoke("failed", Tag);
                return;
            }
            available = false;
            listener?.Invoke("show", Tag);
            EngineLoop.SendApplicationPause(true);
            Debug.Log(log);
            EngineLoop.SendApplicationPause(false);
            foreach (string state in closing)
                listener?.Invoke(state, Tag);
        }
    }
}
