using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// A hazard that a switch turns off and on.
	/// </summary>
	public abstract class Swichable : MonoBehaviour
	{
		public abstract void Switch();
	}
}
