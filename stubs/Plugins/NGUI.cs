// NGUI stand-in: tools, event delegates, camera, tweens, scroll view, grid, table and drag-drop, without drawing or touches.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public static class NGUIText
{
	public static string StripSymbols(string text)
	{
		return text == null ? null : Regex.Replace(text, @"\[(-|/?[biusc]|/?su[bp]|/?url(=[^\]]*)?|[0-9a-fA-F]{2}|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})\]", "");
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		return AddChild(parent, null);
	}

	// A copy of the prefab (or a new empty object) under parent, at its origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab == null ? new GameObject() : Object.Instantiate(prefab) as GameObject;
		// Unlike NGUI, which also resets the child's rotation and gives it the parent's layer,
		// this stub keeps the prefab's own rotation and layer.
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
		}
		return go;
	}


	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// An empty body here; NGUI's version makes the widgets under go look for their panel again.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go)
	{
	}

	// The active children of t, in order or sorted by name (for UIGrid and UITable).
	internal static List<Transform> activeChildren(Transform t, bool sorted)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
		return sorted ? list.OrderBy(c => c.name, System.StringComparer.Ordinal).ToList() : list;
	}

	// Position of t in the space of ancestor (local positions added up; scale ignored).
	internal static Vector3 relativePosition(Transform ancestor, Transform t)
	{
		Vector3 p = Vector3.zero;
		for (; t != null && t != ancestor; t = t.parent) p = p + t.localPosition;
		return p;
	}
}

public class UICamera : MonoBehaviour
{
	// The camera of the object that carries UICamera (else of the object named "Camera"); it gets one if it lacks it.
	public static Camera currentCamera
	{
		get
		{
			// NGUI keeps this as the camera of the event being handled; this stub searches the
			// scene on each read instead.
			UICamera c = FindObjectOfType<UICamera>();
			GameObject go = c != null ? c.gameObject : GameObject.Find("Camera");
			return go == null ? null : go.GetComponent<Camera>() ?? go.AddComponent<Camera>();
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Runs the tween over its duration in frames; at the end it stops and calls onFinished.
	protected void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
		Sample(mFactor, mFactor >= 1f);
		if (mFactor >= 1f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		Keyframe[] k = animationCurve == null ? null : animationCurve.keys;
		if (k != null && k.Length > 0)
		{
			int i = 0;
			while (i < k.Length && k[i].time < factor) i++;
			// Straight lines between keys, unlike AnimationCurve.Evaluate in Unity, which follows
			// the keys' tangents.
			factor = i == 0 ? k[0].value : i == k.Length ? k[i - 1].value : Mathf.Lerp(k[i - 1].value, k[i].value, (factor - k[i - 1].time) / (k[i].time - k[i - 1].time));
		}
		OnUpdate(factor, isFinished);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.animationCurve = null;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

// The scroll view moves its own object (the content) and its panel's clip the other way, as NGUI does;
// the clip's top-left starts at the content's origin, the content spreading right and down.
public class UIScrollView : MonoBehaviour
{
	public delegate void UpdateScrollCallback();

	public UpdateScrollCallback mUpdateScrollCallback;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>(); }
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
		UpdateScrollbars(false);
	}

	public void ResetPosition()
	{
		MoveRelative(panel.clipOffset);
	}

	// 0..1 of the way from the content's first to its last row (y) or column (x).
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		// True only runs the callback and leaves the content where it is, unlike NGUI, which moves
		// the content and then updates the scrollbars.
		if (updateScrollbars)
		{
			UpdateScrollbars(false);
			return;
		}
		float right = 0f, bottom = 0f;
		foreach (Transform t in transform.GetComponentsInChildren<Transform>())
		{
			UIWidget w = t.GetComponent<UIWidget>();
			Vector3 p = NGUITools.relativePosition(transform, t);
			right = System.Math.Max(right, p.x + (w == null ? 0f : w.width / 2f));
			bottom = System.Math.Min(bottom, p.y - (w == null ? 0f : w.height / 2f));
		}
		Vector2 target = new Vector2(x * System.Math.Max(0f, right - panel.width), -y * System.Math.Max(0f, -bottom - panel.height));
		Vector2 offset = panel.clipOffset;
		transform.localPosition = transform.localPosition + new Vector3(offset.x - target.x, offset.y - target.y);
		panel.clipOffset = target;
	}

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		if (mUpdateScrollCallback != null) mUpdateScrollCallback();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null) return;
		Vector3 p = NGUITools.relativePosition(sv.transform, target);
		Vector4 clip = sv.panel.finalClipRegion;
		// Jumps at once; NGUI springs the panel to the child over several frames.
		sv.MoveRelative(new Vector3(clip.x - p.x, clip.y - p.y));
	}
}

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	bool mReposition;

	public bool repositionNow
	{
		set { if (value) mReposition = true; }
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (mReposition) Reposition();
	}

	// Places the active children in rows (Horizontal) or columns (Vertical) of maxPerLine cells (0: one line).
	public virtual void Reposition()
	{
		mReposition = false;
		int i = 0;
		foreach (Transform t in NGUITools.activeChildren(transform, sorted))
		{
			int a = maxPerLine > 0 ? i % maxPerLine : i, b = maxPerLine > 0 ? i / maxPerLine : 0;
			if (arrangement == Arrangement.Vertical) { int c = a; a = b; b = c; }
			t.localPosition = new Vector3(cellWidth * a, -cellHeight * b, t.localPosition.z);
			i++;
		}
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding;
	public bool sorted;
	bool mReposition;

	public bool repositionNow
	{
		set { if (value) mReposition = true; }
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (mReposition) Reposition();
	}

	// Lays the active children left to right by their widget size, columns to a row (0: one row).
	public virtual void Reposition()
	{
		mReposition = false;
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in NGUITools.activeChildren(transform, sorted))
		{
			// Size comes from the child's own UIWidget alone (zero without one); NGUI measures the
			// bounds of each child together with its children.
			UIWidget w = t.GetComponent<UIWidget>();
			t.localPosition = new Vector3(x, y, t.localPosition.z);
			x += (w == null ? 0f : w.width) + padding.x;
			rowHeight = System.Math.Max(rowHeight, w == null ? 0f : w.height);
			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0f;
				y -= rowHeight + padding.y;
				rowHeight = 0f;
			}
		}
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}

public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag;
	[HideInInspector] protected Transform mTrans;
	[HideInInspector] protected Transform mParent;
	[HideInInspector] protected Collider mCollider;
	[HideInInspector] protected UIDragScrollView mDragScrollView;
	[HideInInspector] protected UIGrid mGrid;
	[HideInInspector] protected UITable mTable;
	protected int mTouchID = int.MinValue;

	protected virtual void Start()
	{
		mTrans = transform;
		mParent = mTrans.parent;
		mCollider = gameObject.collider;
		mDragScrollView = GetComponent<UIDragScrollView>();
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	/// <summary>
	/// An empty body here; NGUI's version reparents the dropped item into the container under
	/// surface, or destroys a clone.
	/// </summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
	}
}
