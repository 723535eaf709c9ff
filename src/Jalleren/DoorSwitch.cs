/*
 * Forwards a hero interaction to the linked door as a ButtonSwitched message.
 */
using UnityEngine;

namespace Jalleren
{
	[RequireComponent(typeof(BoxCollider2D))]
	class DoorSwitch : MonoBehaviour
	{
		public DoorController door;

		private void HeroInteract(string name)
		{

			door.SendMessage("ButtonSwitched");
		}
	}
}
