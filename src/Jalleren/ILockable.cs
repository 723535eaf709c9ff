using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// Something the hero's lock-on can aim at.
	/// </summary>
	public interface ILockable
	{
		Vector2 GetTargetPostion();
	}
}
