namespace Jalleren
{
	/// <summary>
	/// The hero's action while doing nothing else.
	/// </summary>
	class IdleActionState : HeroActionState
	{
		public override ActionState getActionStateType()
		{
			return ActionState.IdleAction;
		}
	}
}
