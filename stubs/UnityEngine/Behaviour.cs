// Stand-in for Unity's UnityEngine.Behaviour (no Unity here): a component that can be enabled/disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null) EngineLoop.RefreshBehaviour(this);
            }
        }

        internal void SetEnabledRaw(bool value) => m_Enabled = value;
    }
}
