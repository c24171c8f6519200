/*
 * Moves a highlight round a ring of transforms on a timed coroutine, first speeding up, then
 * slowing so it lands on inputStopPoint. The first onClick starts a run and the next press begins
 * the stop. Start must run first, since it sets the step size and the index where slowing begins.
 */
using UnityEngine;
using System.Collections;

public class CoroutineTestScript : MonoBehaviour
{
	private bool isDone;
	private bool isRunning;
	private bool isDecrSpeed;
	public float minSpeed;
	public float maxSpeed;
	
	public float curSpeed;
	public int fadeStep;
	private float speedThreshold ;
	
	public Transform[] transform;
	public Transform highlight;
	
	public UIButton button;
	
	public int inputStopPoint ;
	private int finalStopPoint;

	void Start(){
		// This is the change in delay per tick. For example, minSpeed 0.5, maxSpeed 0.05 and
		// fadeStep 9 give a step of 0.05.
		speedThreshold = (this.minSpeed - this.maxSpeed) / fadeStep;
		
		if (this.inputStopPoint >= transform.Length) {
			this.inputStopPoint -= transform.Length;
		}
		
		// Slowing begins fadeStep ticks early so the last move lands on inputStopPoint. With 8
		// transforms, stop 3 and fadeStep 5 this gives -2, which wraps to 6, and the ticks then
		// visit 6, 7, 0, 1, 2, 3.
		this.finalStopPoint = this.inputStopPoint - this.fadeStep;
		
		while (this.finalStopPoint < 0) {
			this.finalStopPoint += transform.Length;
		}
	}
	
	public void test ()
	{
		// A finished run leaves these set; a new run starts without them.
		isDone = false;
		isDecrSpeed = false;
		StartCoroutine(WaitAndPrint());
	}
	
	IEnumerator WaitAndPrint()
	{
		int i = 0;
		int fadeCount = 0;
		while(!isDone)
		{
			yield return new WaitForSeconds(curSpeed);
			
			if (isRunning && curSpeed > maxSpeed){
				this.curSpeed -= this.speedThreshold;
				if (this.curSpeed < this.maxSpeed) {
					this.curSpeed = this.maxSpeed;
					button.enabled = true;
				}
			}
			
			if (!isRunning && i == this.finalStopPoint && !isDecrSpeed){
				print ("Trigger");
				this.isDecrSpeed = true;
			}
			
			if (isDecrSpeed) {
				if (this.curSpeed <= this.minSpeed) {
					this.curSpeed += this.speedThreshold;
				}
				
				print (fadeCount);
				
				if (fadeCount == this.fadeStep) {
					this.isDone = true;
				}
				
				fadeCount++; 
			}
			
			highlight.transform.position = transform[i].position;
			i++;
			if (i >= transform.Length)
			{
				i = 0;
			}
		}
	}
	
	public void onClick(){
		if (!this.isRunning) {
			this.test ();
		}
		this.isRunning = !this.isRunning;
		this.button.enabled = !this.button.enabled;
	}
}
