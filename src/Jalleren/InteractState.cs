using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// On the interact button, sends HeroInteract with the hero's name to every trigger the hero
	/// touches, such as door and lift switches, then ends.
	/// </summary>
	class InteractState : HeroActionState
	{
		private List<GameObject> touching = new List<GameObject>();

		public override ActionState getActionStateType()
		{
			return ActionState.Interact;
		}

		public override bool shouldChangeByInput()
		{
			return Input.GetButtonDown(playerInput.InteractButton);
		}

		public override bool hasEnded()
		{
			return true;
		}

		public override void enterState()
		{
			base.enterState();
			string heroName = GetComponent<Hero>().heroName;
			foreach (GameObject touched in touching.ToArray())
			{
				touched.SendMessage("HeroInteract", heroName, SendMessageOptions.DontRequireReceiver);
			}
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			touching.Add(other.gameObject);
		}

		private void OnTriggerExit2D(Collider2D other)
		{
			touching.Remove(other.gameObject);
		}
	}
}
