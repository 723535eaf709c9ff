using UnityEngine;

namespace Jalleren
{
    /// <summary>
    /// Base of the hero's states: its level, how long it has been active, and the cool-down that
    /// starts when it is left.
    /// </summary>
    public class CustomState : MonoBehaviour
    {
        public int level = 1;
        public float coolDownTime;

        [HideInInspector]
        public bool active;
        [HideInInspector]
        public float currentActiveTime;
        [HideInInspector]
        public float currentCoolDownTime;

        public virtual void EnterState()
        {
            currentActiveTime = 0;
        }

        public virtual void LeaveState()
        {
            active = false;
            currentCoolDownTime = coolDownTime;
        }

        public virtual void StateUpdate(float deltaTime)
        {
            currentActiveTime += deltaTime;
        }

        public virtual void StateUpdateInactive(float deltaTime)
        {
        }

        public virtual bool HasEnded()
        {
            return false;
        }

        public bool IsAvailble()
        {
            return currentCoolDownTime <= 0;
        }
    }
}
