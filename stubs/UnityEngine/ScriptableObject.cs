// Stand-in for Unity's UnityEngine.ScriptableObject (no Unity here): a data object made with CreateInstance.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            foreach (string callback in new[] { "Awake", "OnEnable" })
            {
                var m = EngineLoop.FindMethod(type, callback, 0);
                if (m != null) EngineLoop.Call(so, m, null);
            }
            return so;
        }
    }
}
