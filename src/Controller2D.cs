using UnityEngine;

/// <summary>
/// Moves its object by a velocity, stopped by what the rays cast from the edges of its box hit on
/// collisionMask. While ignorSomeLayers is set, the ignoredLayers pass through.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Controller2D : MonoBehaviour
{
	public struct CollisionInfo
	{
		public bool above, below;
		public bool left, right;
		public bool climbingSlope;
		public bool descendingSlope;
		public bool onDescendingSlope;
		public Vector3 velocityOld;
		public int faceDir;
	}

	const float skinWidth = .015f;
	const int horizontalRayCount = 4;
	const int verticalRayCount = 4;

	public LayerMask collisionMask;
	public LayerMask ignoredLayers;
	public bool ignorSomeLayers;

	[HideInInspector]
	public BoxCollider2D colliderBox;

	[HideInInspector]
	public CollisionInfo collisions;

	void Start()
	{
		colliderBox = GetComponent<BoxCollider2D>();
		collisions.faceDir = 1;
	}

	/// <summary>
	/// velocity is per second; this frame's share of it is moved.
	/// </summary>
	public void Move(Vector3 velocity)
	{
		int faceDir = collisions.faceDir;
		collisions = new CollisionInfo { velocityOld = velocity, faceDir = faceDir };
		Vector3 displacement = velocity * Time.deltaTime;
		if (displacement.x != 0)
		{
			collisions.faceDir = (int)Mathf.Sign(displacement.x);
		}

		int mask = ignorSomeLayers ? collisionMask & ~ignoredLayers : collisionMask;
		Bounds bounds = colliderBox.bounds;
		Vector2 min = (Vector2)bounds.min + Vector2.one * skinWidth;
		Vector2 max = (Vector2)bounds.max - Vector2.one * skinWidth;

		// Rays are cast toward the facing side even when standing still, so a wall being touched
		// stays reported.
		float directionX = collisions.faceDir;
		float rayLength = Mathf.Abs(displacement.x) < skinWidth ? 2 * skinWidth : Mathf.Abs(displacement.x) + skinWidth;
		for (int i = 0; i < horizontalRayCount; i++)
		{
			Vector2 rayOrigin = new Vector2(directionX == -1 ? min.x : max.x, min.y + (max.y - min.y) * i / (horizontalRayCount - 1));
			RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, mask);
			if (hit)
			{
				displacement.x = (hit.distance - skinWidth) * directionX;
				rayLength = hit.distance;
				collisions.left = directionX == -1;
				collisions.right = directionX == 1;
				collisions.climbingSlope = IsTilted(hit.normal);
			}
		}

		if (displacement.y != 0)
		{
			float directionY = Mathf.Sign(displacement.y);
			rayLength = Mathf.Abs(displacement.y) + skinWidth;
			for (int i = 0; i < verticalRayCount; i++)
			{
				Vector2 rayOrigin = new Vector2(min.x + (max.x - min.x) * i / (verticalRayCount - 1) + displacement.x, directionY == -1 ? min.y : max.y);
				RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, mask);
				if (hit)
				{
					displacement.y = (hit.distance - skinWidth) * directionY;
					rayLength = hit.distance;
					collisions.below = directionY == -1;
					collisions.above = directionY == 1;
					collisions.onDescendingSlope = collisions.below && IsTilted(hit.normal);
					collisions.descendingSlope = collisions.onDescendingSlope && Mathf.Sign(hit.normal.x) == collisions.faceDir;
				}
			}
		}

		transform.Translate(displacement);
	}

	// A surface that is neither flat ground nor a wall.
	static bool IsTilted(Vector2 normal)
	{
		return normal.x != 0 && normal.y != 0;
	}
}
