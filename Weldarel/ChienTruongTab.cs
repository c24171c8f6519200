/*
 * One battlefield tab icon: a click shows its selected sprite and tells the scene on the object
 * named Script, and tabReset shows the plain sprite.
 */
using UnityEngine;

public class ChienTruongTab : MonoBehaviour
{
    public int index;
    public UISprite icon;
    string nameIcon;
    void Start()
    {
        nameIcon = icon.spriteName;
    }

    void Update()
    {

    }

    public void tabReset()
    {
        icon.spriteName = "tab_" + index;
    }
    public void tabClick()
    {
        icon.spriteName = "tab_" + index + "_1";
        GameObject.Find("Script").GetComponent<ChienTruongScene>().onTabClick(index, this);
    }
}
