// NGUI stand-in: the widgets (labels, sprites, panel, input, toggle, popup list, progress bar, button); they keep their values and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>
	/// Empty here, so widget anchors are never updated; NGUI's version does update them.
	/// </summary>
	public void Update()
	{
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public virtual Texture mainTexture { get; set; }

	/// <summary>
	/// Does nothing in this stub, so width and height keep their values; NGUI's version resizes the
	/// widget to match its sprite or texture.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public abstract class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }
}

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ResizeHeight,
	}

	public string text = "";
	public Overflow overflowMethod;
}

public class UIPanel : UIRect
{
	// The clip's top-left sits at the panel's origin until the scroll view moves it.
	public Vector4 baseClipRegion = new Vector4(Screen.width / 2f, -Screen.height / 2f, Screen.width, Screen.height);
	public Vector2 clipOffset;

	public Vector4 finalClipRegion
	{
		get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
	}

	public float width { get { return baseClipRegion.z; } }
	public float height { get { return baseClipRegion.w; } }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	// the label shows what is typed
	public string value { get { return mValue; } set { mValue = value; if (label != null) label.text = value; } }
}

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButton : UIWidgetContainer
{
}

public class UIToggle : UIWidgetContainer
{
	public bool value { get; set; }

	protected virtual void OnClick()
	{
		if (enabled) value = !value;
	}
}

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public string value { get; set; }

	void Start()
	{
		if (string.IsNullOrEmpty(value) && items.Count > 0) value = items[0];
	}
}

public class UIProgressBar : UIWidgetContainer
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
