// Stand-in for the Unity 3 engine (not the engine itself): objects, the scene tree and scripts.
// A destroyed object equals null; `active` is per object; prefabs are objects kept out of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// A component goes with its object.
		static bool IsNull(Object o)
		{
			Component c = o as Component;
			return (object)o == null || o.destroyed || (object)c != null && c.gameObject.destroyed;
		}
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be instantiated in this stub, so a component passed as the
			// original fails the cast, whereas Unity clones that component's whole GameObject and
			// returns the copied component.
			GameObject copy = ((GameObject)original).Clone(null);
			copy.name = original.name + " (Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Add(copy);
			return copy;
		}

		public static void DestroyImmediate(Object obj)
		{
			// A component passed here is ignored in this stub, while Unity's DestroyImmediate
			// removes just that component from its object.
			GameObject go = obj as GameObject;
			if (go == null)
				return;
			go.transform.parent = null;
			foreach (GameObject part in go.Subtree())
				part.destroyed = true;
			Engine.objects.RemoveAll(o => o.destroyed);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			foreach (GameObject part in go.Subtree())
				part.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.active).SelectMany(o => o.components)
				.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool isActive = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// The whole subtree from this object down, this first.
		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject part in child.gameObject.Subtree())
					yield return part;
		}

		public bool active
		{
			get { return isActive; }
			set { isActive = value; if (value) Engine.AwakeAll(new[] { this }); }
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> parts = Subtree().ToList();
			foreach (GameObject part in parts)
				part.isActive = state;
			if (state)
				Engine.AwakeAll(parts);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (isActive && !Engine.building && !(c is Transform))
				Engine.AwakeAll(new[] { this });
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.isActive && o.name == name);
		}

		/// Deep copy of this subtree with its components; the copy is not in the scene yet.
		internal GameObject Clone(Transform parent)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			Transform t = copy.GetComponent<Transform>();
			copy.transform = t;
			t.children = new List<Transform>();
			t.parentTransform = null;
			if (parent != null)
				t.SetParentKeepLocal(parent);
			foreach (Transform child in transform.children)
				child.gameObject.Clone(t);
			return copy;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		/// A copy that has not woken or started yet.
		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = false;
			MonoBehaviour script = c as MonoBehaviour;
			if ((object)script != null)
				script.started = false;
			return c;
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public HingeJoint hingeJoint { get { return gameObject.hingeJoint; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public bool useGUILayout = true;
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		internal Transform parentTransform;
		public Vector3 localPosition;
		/// <summary>
		/// Rotation is stored as set and never combined with the parent's, unlike Unity, where it
		/// is the world rotation derived through the parent chain.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// Setting the parent keeps the world position, as Unity does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParentKeepLocal(value);
				position = world;
			}
		}

		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 position
		{
			// World position here is the parent's position plus the local position, ignoring
			// parent rotation and scale, which Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
