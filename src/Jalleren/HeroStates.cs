/*
 * Declares the movement-state identifiers and the HeroStats component, which holds the hero's
 * shared motion data: velocity, gravity, fall cap, facing side and aim direction. Start indexes
 * the stats from statsList by type, and Update recharges them every frame. getTargetingQuaternion
 * turns the aim direction into a rotation about z.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
    public enum MovementState
    {
        None,
        Idle,
        AirMovement,
        GroundMovement,
        Crouching,
        DashHorizontal,
        DashVertical,
        PushBack,
        HoldTarget,
        DanceForever,
        IdleForever,
        Dead,
        Run,
        Jump,
        Fall,
        WallSliding
    }


    [System.Serializable]
    public class HeroStats : MonoBehaviour
    {

        public List<HeroStat> statsList = new List<HeroStat>();
        /// <summary>
        /// Filled in Start from statsList. Dictionary.Add throws if two entries share a type.
        /// </summary>
        Dictionary<HeroStatType, HeroStat> statsDic = new Dictionary<HeroStatType, HeroStat>();

        /// <summary>
        /// Written by the movement states every frame. A negative y means falling, limited below by
        /// maxFallVelocityY.
        /// </summary>
        [HideInInspector]
        public Vector3 velocity;

        public bool Vulnerable { get; set; }

        [Header("Stats init")]
        public float maxFallVelocityY = -50;
        public float gravityLocal = -20;

        /// <summary>
        /// 1 means right and -1 means left. States also use it to mirror effects and to set dash
        /// and push-back direction.
        /// </summary>
        [HideInInspector]
        public float facingDirection = 1;
        [HideInInspector]
        public TargetingDirection taregtingDirection = TargetingDirection.E;

        private void Start()
        {

            Vulnerable = true;
            foreach (HeroStat heroStat in statsList)
            {
                statsDic.Add(heroStat.type, heroStat);
            }

        }

        private void Update()
        {
            //recharge
            foreach (HeroStat heroStat in statsList)
            {
                heroStat.Recharge();
            }
        }

        public HeroStat GetStat(HeroStatType statType)
        {

            HeroStat value = null;
            // TryGetValue leaves value null for an unknown type, so callers get null rather than
            // an exception.
            statsDic.TryGetValue(statType, out value);

            return value;
        }

        public bool IsHeroDead()
        {
            // Needs a Health entry in statsList, since GetStat returns null without one.
            return GetStat(HeroStatType.Health).IsMin();
        }

        public Quaternion getTargetingQuaternion(){
            // Angles run counter-clockwise from east in 45° steps, e.g. N is 90 and SW is 225. Any
            // direction not matched below keeps 0.
            Quaternion temp = Quaternion.Euler(0,0,0);
            if(taregtingDirection==TargetingDirection.N){
                temp = Quaternion.Euler(0,0,90);
            }
            if(taregtingDirection==TargetingDirection.S){
                temp = Quaternion.Euler(0,0,270);
            }
            if(taregtingDirection==TargetingDirection.E){
                temp = Quaternion.Euler(0,0,0);
            }
            if(taregtingDirection==TargetingDirection.W){
                temp = Quaternion.Euler(0,0,180);
            }

            if(taregtingDirection==TargetingDirection.NE){
                temp = Quaternion.Euler(0,0,45);
            }
            if(taregtingDirection==TargetingDirection.NW){
                temp = Quaternion.Euler(0,0,135);
            }

            if(taregtingDirection==TargetingDirection.SE){
                temp = Quaternion.Euler(0,0,315);
            }
            if(taregtingDirection==TargetingDirection.SW){
                temp = Quaternion.Euler(0,0,225);
            }


            return temp;
        }
    }
}
