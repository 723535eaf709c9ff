namespace Jalleren
{
	/// <summary>
	/// Marks the lockable targets in range; LocTarget is the locked one.
	/// </summary>
	public interface ILockOnMarker
	{
		ILockable LocTarget { get; }

		void SelectNextMarker();

		void ChangeMarkingMode(MarkerMode mode);
	}
}
