using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs every EventDelegate in onClick in list order whenever the object's collider is clicked.
/// </summary>
public class GGButton : MonoBehaviour {

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    void OnMouseDown()
    {
        for(int i = 0; i < onClick.Count; i ++)
        {
            onClick[i].Execute();
        }
    }
}
