/*
 * Empty MonoBehaviour: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class DragCard : MonoBehaviour
{
     
	public DragCard ()
	{
	}
	void Start ()
	{
 
	}
     
	void Update ()
	{

	}
}
