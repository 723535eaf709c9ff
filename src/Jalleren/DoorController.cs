/*
 * Door that opens by playing one clip forward at 1.5x speed and closes by playing the same clip
 * backward from its end. Closed records which way the clip last played.
 */
using UnityEngine;

namespace Jalleren {
	public class DoorController : MonoBehaviour {

		public bool locked;

		public bool Closed { get; set; }
		public Animation anim;


		// Use this for initialization
		void Start()
		{

			Closed = true;
			anim = GetComponent<Animation>();
			anim.wrapMode = WrapMode.Once;
		}

		void ButtonSwitched()
		{
			
			// locked blocks only this toggle. OpenDoor and CloseDoor still act when called
			// directly.
			if (locked)
				return;

              	if (Closed)
				OpenDoor();
			else
				CloseDoor();
		}

		public void OpenDoor()
		{
			if (Closed)
			{
				anim["Door Open"].speed = 1.5f;
				anim.Play("Door Open");

				Closed = false;
			}
		}

		public void CloseDoor()
		{
			if (!Closed)
			{
				anim["Door Open"].speed = -1.5f;
				anim.Play("Door Open");
				anim["Door Open"].normalizedTime = 1.0f;

				Closed = true;
			}
		}
	}
}
