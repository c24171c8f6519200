// Engine stand-in: objects, game objects, components, transforms, behaviours and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool gone;
		string mName;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.gameObject != null ? c.gameObject.name : null) : mName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else mName = value; }
		}

		public static bool operator ==(Object x, Object y)
		{
			bool a = (object)x == null || x.gone, b = (object)y == null || y.gone;
			return a || b ? a && b : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && gone); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.destroy(obj); }
		public static Object Instantiate(Object original) { return Engine.instantiate(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.instantiate(original, position, rotation); }
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.all(Engine.scene, false))
				foreach (Component c in go.comps)
					if (c is T) return (T)(object)c;
			return null;
		}
		internal Object copy() { Object o = (Object)MemberwiseClone(); o.gone = false; return o; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool place)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			comps.Add(t);
			if (place) Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.sync(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.gone) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in comps) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.gone) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component { return comps.FindAll(c => c is T && !c.gone).ConvertAll(c => (T)c).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in Engine.all(new List<GameObject> { this }, false))
			{
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.all(new List<GameObject> { this }, includeInactive)) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			comps.Add(c);
			Engine.sync(this);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>
		/// When no component has the method, the message is dropped silently; with Unity's default
		/// options this logs an error that the message has no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.gone) Engine.call(c, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.find(Engine.scene, name, false); }
		/// <summary>
		/// An undefined tag gives null here, like a tag no object carries, unlike Unity, which
		/// throws for a tag missing from its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.all(Engine.scene, false)) if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.all(Engine.scene, false).FindAll(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.GetComponentInChildren(t); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set { if (mEnabled == value) return; mEnabled = value; if (gameObject != null) Engine.sync(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Coroutine { owner = this, method = methodName, until = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		/// <summary>
		/// Rotation is the local one here; Unity's is the world rotation, combined with every
		/// parent's.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 lossyScale
		{
			get { Vector3 s = mParent == null ? Vector3.one : mParent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
		}
		/// <summary>
		/// Unity also turns the local position by the parents' rotations; here only parent position
		/// and scale are applied, so local (1,1,0) under a parent at (1,0,0) with lossy scale
		/// (2,2,2) gives (3,2,0) whatever the parent's rotation.
		/// </summary>
		public Vector3 position
		{
			get
			{
				if (mParent == null) return localPosition;
				Vector3 p = mParent.position, s = mParent.lossyScale, l = localPosition;
				return new Vector3(p.x + s.x * l.x, p.y + s.y * l.y, p.z + s.z * l.z);
			}
			set
			{
				if (mParent == null) { localPosition = value; return; }
				Vector3 p = mParent.position, s = mParent.lossyScale;
				localPosition = new Vector3(s.x == 0f ? 0f : (value.x - p.x) / s.x, s.y == 0f ? 0f : (value.y - p.y) / s.y, s.z == 0f ? 0f : (value.z - p.z) / s.z);
			}
		}

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		/// <summary>
		/// With worldPositionStays only the world position is kept; local rotation and scale stay
		/// as they were, where Unity also keeps world rotation and scale.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == mParent) return;
			Vector3 w = position;
			if (mParent != null) mParent.kids.Remove(this); else Engine.scene.Remove(gameObject);
			mParent = parent;
			if (parent != null) parent.kids.Add(this); else Engine.scene.Add(gameObject);
			if (worldPositionStays) position = w;
			Engine.sync(gameObject);
		}
		public void DetachChildren() { foreach (Transform t in kids.ToArray()) t.parent = null; }

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.kids.Find(k => k.gameObject.name == part && !k.gone);
				if (t == null) return null;
			}
			return t;
		}
	}

	// Plays no animation: a clip is only its events (views.txt "clip" lines), sent to the object at their times,
	// scaled by speed, as Unity's animation events are; the first clip is the state it plays when it is made.
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		internal List<KeyValuePair<string, List<KeyValuePair<float, string>>>> clips = new List<KeyValuePair<string, List<KeyValuePair<float, string>>>>();
		List<KeyValuePair<float, string>> playing;
		float clipTime;
		int nextEvent;
		bool played;
		public void Play(string stateName)
		{
			played = true;
			playing = clips.Find(c => c.Key == stateName).Value;
			clipTime = 0f;
			nextEvent = 0;
		}
		internal void step()
		{
			if (!played && clips.Count > 0) Play(clips[0].Key);
			if (playing == null) return;
			clipTime += Time.deltaTime * speed;
			while (playing != null && nextEvent < playing.Count && playing[nextEvent].Key <= clipTime) gameObject.SendMessage(playing[nextEvent++].Value);
		}
	}

	// Blank placeholders: no rendering, physics or audio; they keep what is set on them.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}
	public sealed class BoxCollider : Collider { public Vector3 size { get; set; } }
	public class Collider2D : Behaviour { }
	public sealed class BoxCollider2D : Collider2D { }
	public class Renderer : Component
	{
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
	}
	public sealed class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }
	public sealed class GUIText : Behaviour { public string text { get; set; } }
	public sealed class AudioSource : Behaviour { }
	public sealed class Camera : Behaviour { }

	public sealed class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { Sprite s = new Sprite(); s.name = texture != null ? texture.name : null; return s; }
	}
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public sealed class Texture2D : Texture
	{
	}
	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
	}
	public sealed class AudioClip : Object { }

	/// <summary>
	/// The required type is dropped and AddComponent adds nothing for it, unlike Unity, which adds
	/// the required components along with the one asked for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
}
