// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        internal bool started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    if (gameObject.InLoop)
                    {
                        Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
                    }
                }
            }
        }
    }
}
