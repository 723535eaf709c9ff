using System.Collections.Generic;
using UnityEngine;

namespace Jalleren
{
	/// <summary>
	/// Marks the lockable targets inside its trigger, in the order they came. While locked,
	/// LocTarget is the selected one.
	/// </summary>
	public class TargetMarker : MonoBehaviour, ILockOnMarker
	{
		private List<ILockable> inRange = new List<ILockable>();
		private int selected;
		private MarkerMode mode = MarkerMode.MarkingMulti;

		public ILockable LocTarget
		{
			get
			{
				if (mode == MarkerMode.MarkingLocked && inRange.Count > 0)
				{
					return inRange[selected];
				}
				return null;
			}
		}

		public void SelectNextMarker()
		{
			if (inRange.Count > 0)
			{
				selected = (selected + 1) % inRange.Count;
			}
		}

		public void ChangeMarkingMode(MarkerMode mode)
		{
			this.mode = mode;
		}

		private void OnTriggerEnter2D(Collider2D other)
		{
			ILockable target = other.GetComponent<ILockable>();
			if (target != null && !inRange.Contains(target))
			{
				inRange.Add(target);
			}
		}

		private void OnTriggerExit2D(Collider2D other)
		{
			int index = inRange.IndexOf(other.GetComponent<ILockable>());
			if (index >= 0)
			{
				inRange.RemoveAt(index);
				// The selection stays on the same target, or wraps to the first.
				if (index < selected)
				{
					selected--;
				}
				if (selected >= inRange.Count)
				{
					selected = 0;
				}
			}
		}
	}
}
