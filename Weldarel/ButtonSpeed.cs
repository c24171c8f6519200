/*
 * Cycles the replay speed 1, 2, 4, then back to 1 on each click, swaps the button sprite to match,
 * and writes the value to UserModel.speedGame, which BattleScene divides its per-attack delay by.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;

public class ButtonSpeed : MonoBehaviour {
    
    public SpriteRenderer spr;
    public int currentSpeed = 1;
    
    // Use this for initialization
    void Start () {
        UserModel.getInstance().speedGame = currentSpeed;
    }

    // Update is called once per frame
    void Update () {
    
	}

    void OnMouseDown()
    {
        if (currentSpeed == 1)
        {
            currentSpeed = 2;
            spr.sprite = Util.createSprite("Image/battle/speed2");
        }else if (currentSpeed == 2)
        {
            currentSpeed = 4;
            spr.sprite = Util.createSprite("Image/battle/speed4");
        }else 
        {
            spr.sprite = Util.createSprite("Image/battle/speed1");
            currentSpeed = 1;
        }
        
        UserModel.getInstance().speedGame = currentSpeed;
    }
}
