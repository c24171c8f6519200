/*
 * Animates a health bar by tweening this object's scale over the given time, keeping x at 1 and
 * setting y to the given fraction.
 */
using UnityEngine;

public class ProgressHealth : MonoBehaviour
{
	public float scrollSpeed = 0.5F;
	
	public ProgressHealth () {
	
	}
	
	public void setPercentHP(float percent,float time){
		Vector3 val = new Vector3(1,percent);
		TweenScale.Begin(gameObject,time,val);
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float offset = Time.time * scrollSpeed;
		SpriteRenderer renderer = (SpriteRenderer)this.GetComponentInChildren(typeof(SpriteRenderer));
	}
}
