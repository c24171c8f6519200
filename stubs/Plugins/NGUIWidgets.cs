// NGUI stand-in: the widgets (labels, sprites, panel, input, toggle, popup list, progress bar, button); they keep their values and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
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
		ShrinkContent,
		ClampContent,
		ResizeFreely,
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

	// the label shows what is typed, as NGUI's input does
	public string value
	{
		get { return mValue; }
		set { mValue = value; if (label != null) label.text = value; }
	}
}

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : UIWidgetContainer
{
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (value && group != 0)
			{
				Transform root = transform;
				while (root.parent != null) root = root.parent;
				foreach (UIToggle t in root.gameObject.GetComponentsInChildren<UIToggle>(true))
					if (t != this && t.group == group) t.value = false;
			}
			EventDelegate.Execute(onChange);
		}
	}

	protected virtual void OnClick()
	{
		if (enabled) value = group != 0 || !value;
	}
}

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			EventDelegate.Execute(onChange);
		}
	}

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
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
