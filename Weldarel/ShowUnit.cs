/*
 * Passes its team and slot to the battle scene's initCardHero when end is called.
 */
using UnityEngine;

public class ShowUnit : MonoBehaviour
{
    public BattleScene gameScene;
    public int pos;
    public int team;

    void Start()
    {
       
    }

    void Update()
    {
    
    }
    
    public void end () {
        gameScene.initCardHero (team, pos);
    }
}
