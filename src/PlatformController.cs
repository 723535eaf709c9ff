using UnityEngine;

/// <summary>
/// A lift: while turned on it moves back and forth between where it starts and start + waypointOffset.
/// </summary>
public class PlatformController : MonoBehaviour
{
	public bool turnedOn;
	public Vector3 waypointOffset;
	public float speed = 3f;

	Vector3 startPosition;
	bool toWaypoint = true;

	void Start()
	{
		startPosition = transform.position;
	}

	void Update()
	{
		if (turnedOn)
		{
			Vector3 target = toWaypoint ? startPosition + waypointOffset : startPosition;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if ((transform.position - target).magnitude == 0f)
			{
				toWaypoint = !toWaypoint;
			}
		}
	}
}
