/*
 * Holds a target position and a duration for moving a card.
 */
using UnityEngine;

public class CardMove
{
	public float duration;
	public Vector3 position;
	public CardMove (float duration, Vector3 position)
	{
		this.duration = duration;
		this.position = position;
	}
}
