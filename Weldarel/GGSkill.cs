/*
 * Bridges a skill effect prefab to the card action that spawned it: Start matches the Animator
 * speed to the game speed, while hit, EffectFinished and finished forward to CallFunc callbacks
 * that the action assigns, and finished removes the effect object afterwards.
 */
using weldarel;
using weldarel.model;
using System;
using UnityEngine;

public class GGSkill : MonoBehaviour
{
	public CallFunc mCallBack;

	public CallFunc mEffectCall;

	public CallFunc mEffectHit;

	public AudioClip HitClip;

	public AudioClip EffClip;

	public bool isTransform;

	public bool isFlip;

	public int countHit = 1;

	public bool isSpecial = true;

	public void hit()
	{
		if (mEffectHit != null)
		{
			mEffectHit.execute();
		}
		if (HitClip != null)
		{
			GGSoundManger.PlaySFX(HitClip);
		}
	}

	public void EffectFinished()
	{
		if (mEffectCall != null)
		{
			mEffectCall.execute();
		}
	}

	public void Start()
	{
		Animator animator = base.GetComponent<Animator>();
		animator.speed = UserModel.getInstance().speedGame;
	}

	public void finished()
	{
		if (mCallBack != null)
		{
			mCallBack.execute();
		}
		// The callback runs before the object is destroyed, so a handler that reads this effect
		// still finds it.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void playSound()
	{
	}

	public void playSoundEff()
	{
		GGSoundManger.PlaySFX(EffClip);
	}
}
