/*
 * Sizes a message row to its text: the background sprite is set 10 above and below the label. For
 * example, a label 57 high gives a row 77 high. GetItemHeight reports that size back for layout.
 */
using weldarel.model;
using UnityEngine;

public class ThongbaoItemScript : MonoBehaviour
{

    private const float PADDING = 10;

    void Start()
	{

    }

    void Update()
    {

    }

    public void SetText(string text)
    {
        GameObject goDetail = transform.Find("Detail").gameObject;

        UILabel label = goDetail.GetComponent<UILabel>();

        label.text = text;

        // The label's height is read after the text is set, so it reflects the new text.
        float hText = label.height;

        UISprite sprite = transform.GetComponent<UISprite>();
        sprite.height = System.Convert.ToInt32(hText + PADDING*2);
    }

    public float GetItemHeight()
    {
        UISprite sprite = transform.GetComponent<UISprite>();

        return sprite.height;
    }
}
