/*
 * Plays a clip once at a world position via AudioSource.
 */
using UnityEngine;

public class SoundManager
{
	public void Play(AudioClip clip, Vector3 position)
	{
		AudioSource.PlayClipAtPoint(clip, position);
	}
}
