/*
 * Base for every hero movement state. Start looks up sibling components and Spine animations, then
 * each subclass fills its own lists of allowed source movement states and permitted actions. The
 * hooks shouldChangeByInput, canChangeToStateFrom, HasEnded, EnterState, StateUpdate and
 * LeaveState let each state decide when it starts, what it does each frame and when it ends. All
 * of them act by writing to the shared HeroStats velocity. Gravity helpers and a fall-speed clamp
 * keep vertical speed consistent. usedInAirCount tracks air use separately in each state instance
 * and is reset while that state is inactive on the ground.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
    [System.Serializable]
    public class HeroMoveState : CustomState
    {
        [Header("References")]
        public SkeletonAnimation skeletonAnimation;


        [Header("Animations")]
        [SpineAnimation("", "skeletonAnimation")]
        public string mainAnim;
        [SpineAnimation("", "skeletonAnimation")]
        public string secondAnim;

        /// <summary>
        /// Looked up by the names above when Start runs. Spine's FindAnimation yields null when a
        /// name is not in the skeleton data.
        /// </summary>
        public Spine.Animation MainAnim;
        public Spine.Animation SecondAnim;

        protected Controller2D controller;// object has controller
        protected HeroStats heroStats;
        protected PlayerInputMaper playerInput;
        protected StrafeLockOnState strafeState;
        protected HeroStateControler statesController;


        /// <summary>
        /// Movement state types this state may be entered from. It is filled by initFromMoveStates
        /// in Start, and duplicate entries are harmless because only membership is checked.
        /// </summary>
        protected List<MovementState> heroMovementStatesFrom = new List<MovementState>();
        /// <summary>
        /// Action types permitted while this state runs, checked by canPerformAction.
        /// </summary>
        protected List<ActionState> heroValidActions = new List<ActionState>();

        /// <summary>
        /// Air-use counter kept separately by each state instance. It is raised on airborne entry
        /// and cleared while the state is inactive and grounded. Subclasses read it to limit jumps
        /// and dashes.
        /// </summary>
        protected int usedInAirCount = 0;


        // Use this for initialization
        private void Start()
        {
            controller = GetComponent<Controller2D>();
            heroStats = GetComponent<HeroStats>();
            playerInput = GetComponent<PlayerInputMaper>();
            strafeState = GetComponent<StrafeLockOnState>();

            statesController = GetComponent<HeroStateControler>();


            // skeletonAnimation must be assigned in the inspector, or this line throws before the
            // lists below are filled.
            CacheSpineAnimations(skeletonAnimation.skeletonDataAsset.GetSkeletonData(true));

            // Runs after the component lookups. Subclass overrides may add to the base entries or
            // replace them by not calling base.
            initFromMoveStates();
            initValidActionStates();


        }


        public virtual void initFromMoveStates()
        {
            heroMovementStatesFrom.Add(MovementState.Idle);
        }

        public virtual void initValidActionStates()
        {

            heroValidActions.Add(ActionState.IdleAction);
            heroValidActions.Add(ActionState.None);
        }

        public virtual MovementState getMovementStateType()
        {
            return MovementState.None;
        }

        public virtual bool shouldChangeByInput(HeroMoveState heroState)
        {
            return false;

        }

        public virtual void CacheSpineAnimations(Spine.SkeletonData data)
        {
            MainAnim = data.FindAnimation(mainAnim);
            SecondAnim = data.FindAnimation(secondAnim);
        }


        public override void EnterState()
        {

            base.EnterState();

            active = true;

            // Entering while airborne counts as one air use, for example a state started during a
            // fall.
            if (!controller.collisions.below)
            {
                usedInAirCount++;
            }

        }

        public override void StateUpdateInactive(float delta)
        {
            base.StateUpdateInactive(delta);

            if (!active)
            {
                // The cooldown only ticks down while the state is inactive, so it recovers between
                // uses.
                currentCoolDownTime -= delta;

                if (controller.collisions.below)//recover double jump
                {
                    usedInAirCount = 0;
                }

            }
        }

        public virtual bool canChangeToStateFrom(HeroMoveState heroStateFrom)
        {
            bool result = false;
            if (heroMovementStatesFrom.Contains(heroStateFrom.getMovementStateType()))
            {
                result = true;
            }


            return result;
        }

        public virtual bool canPerformAction(HeroActionState heroActionState)
        {
            bool result = false;
            if (heroValidActions.Contains(heroActionState.getActionStateType()))
            {
                result = true;
            }


            return result;
        }

        public virtual Spine.Animation getAnimation()
        {

            return MainAnim;
        }

        public virtual string getAnimationName()
        {

            return mainAnim;
        }

        public virtual void setBaseGravity()
        {
            // Overwrites rather than adds. At 60 fps with gravityLocal -20, this sets y to about
            // -0.33, a small steady downward push used while grounded.
            heroStats.velocity.y = heroStats.gravityLocal * Time.deltaTime;
            checkForMaxFallVelocity();
        }

        public virtual void addBaseGravity()
        {
            // Accumulates each frame, so half a second of falling at -20 reaches about -10.
            heroStats.velocity.y += heroStats.gravityLocal * Time.deltaTime;
            checkForMaxFallVelocity();
        }

        private void checkForMaxFallVelocity()
        {
            // Both values are negative, so "less than" means falling faster. With maxFallVelocityY
            // -50, a y of -60 becomes -50.
            if (heroStats.velocity.y < heroStats.maxFallVelocityY)
            {
                heroStats.velocity.y = heroStats.maxFallVelocityY;
            }
        }


        public virtual void updateTargetingDirection(){
            
            // Maps the signs of the stick axes to eight directions. For example, (0.7, -0.7) gives
            // SE and (-1, 0) gives W. With no input, the last branch falls back to the facing
            // side.
            Vector2 input = new Vector2(Input.GetAxisRaw(playerInput.HorizontalAxis), Input.GetAxisRaw(playerInput.VerticalAxis));

            if(input.x ==0 && input.y >0){
                heroStats.taregtingDirection = TargetingDirection.N;
            }
            if(input.x ==0 && input.y <0){
                heroStats.taregtingDirection = TargetingDirection.S;
            }
            if(input.x !=0 && input.y == 0){
                if(input.x>=0){
                    heroStats.taregtingDirection = TargetingDirection.E;
                }else{
                   heroStats.taregtingDirection = TargetingDirection.W; 
                }
                
            }
            if(input.x !=0 && input.y >0){
                if(input.x>=0){
                    heroStats.taregtingDirection = TargetingDirection.NE;
                }else{
                    heroStats.taregtingDirection = TargetingDirection.NW;
                }
            }
            if(input.x !=0 && input.y <0){
                if(input.x>=0){
                    heroStats.taregtingDirection = TargetingDirection.SE;
                }else{
                    heroStats.taregtingDirection = TargetingDirection.SW;
                }
            }
            if(input.x ==0 && input.y ==0){

                if(heroStats.facingDirection==1){
                    heroStats.taregtingDirection = TargetingDirection.E;
                }else{
                    heroStats.taregtingDirection = TargetingDirection.W;
                }
            }

        }
    }
}
