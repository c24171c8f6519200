/*
 * A chat tab button; clicking makes its index the scene's tab.
 */
using UnityEngine;

public class Chat_tab : MonoBehaviour
{
    public int index;
    public UISprite display;
    public void onClick()
    {
        FindObjectOfType<ChatSceneScript>().TabIndex = index;
    }
}
