using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the root of a level's blockers prefab: moves the obstacles whose Blocker has a movement type
/// (up and down, side to side, or round a circle) about their start place, until they are hit.
/// </summary>
public class LevelBlockersAnimation : MonoBehaviour
{
	/// <summary>
	/// How far an obstacle moves from its start place (the circle's radius).
	/// </summary>
	public float distance = 1f;

	/// <summary>
	/// Back-and-forth moves (or turns of the circle) a second.
	/// </summary>
	public float speed = 0.25f;

	private List<GameTrigger> moving = new List<GameTrigger>();
	private List<Vector3> startPositions = new List<Vector3>();
	private bool running;
	private float time;

	public void Init()
	{
		moving.Clear();
		startPositions.Clear();

		foreach (Transform t in transform)
		{
			GameTrigger trigger = t.GetComponent<GameTrigger>();
			if (trigger != null && trigger.blocker != null && trigger.blocker.movementType != MovementType.none)
			{
				moving.Add(trigger);
				startPositions.Add(t.localPosition);
			}
		}

		Debug.Log("[Blockers] animating " + moving.Count + " blockers");
		time = 0f;
		running = true;
	}

	void Update()
	{
		if (!running)
		{
			return;
		}

		time += Time.deltaTime;
		float angle = time * speed * 2f * Mathf.PI;

		for (int i = 0; i < moving.Count; i++)
		{
			// A hit obstacle is left to fall, fade or blow up.
			if (moving[i] == null || !moving[i].isActivated)
			{
				continue;
			}

			Vector3 offset = Vector3.zero;
			switch (moving[i].blocker.movementType)
			{
				case MovementType.vertical:
					offset.y = Mathf.Sin(angle) * distance;
					break;

				case MovementType.horisontal:
					offset.x = Mathf.Sin(angle) * distance;
					break;

				case MovementType.circle:
					// Round a circle that passes through the start place.
					offset.x = Mathf.Sin(angle) * distance;
					offset.y = (Mathf.Cos(angle) - 1f) * distance;
					break;
			}

			moving[i].transform.localPosition = startPositions[i] + offset;
		}
	}
}
