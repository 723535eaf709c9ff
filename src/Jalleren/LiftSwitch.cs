/*
 * A hero interaction turns the linked lift on; this switch only turns it on, never off.
 */
using UnityEngine;

namespace Jalleren
{
	[RequireComponent(typeof(BoxCollider2D))]
	class LiftSwitch : MonoBehaviour
	{
		public PlatformController lift;

		private void HeroInteract(string name)
		{
			if (!lift.turnedOn)
			{
				lift.turnedOn = true;
			}

			Debug.Log("Player " + name + " swiched lift button");
		}
	}
}
