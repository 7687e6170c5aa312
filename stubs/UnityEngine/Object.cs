// Stand-in for the Unity engine: objects, components and their life cycle (Awake, Start, Update,
// Invoke, OnApplicationQuit), called by reflection as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a prefab from Resources.Load: a new object with the prefab's component types.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity copies any object together with its children and serialized field values. This
			// stub accepts only a GameObject prefab and gives the clone fresh components of the
			// listed types, with default fields and no children.
			GameObject prefab = (GameObject)original;
			GameObject gbj = new GameObject(prefab.name + "(Clone)");
			gbj.transform.localPosition = position;
			gbj.transform.localRotation = rotation;
			foreach( Type t in prefab.prefabTypes )
				gbj.AddComponent(t);
			return gbj;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Engine.components.FindAll(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
			Array a = Array.CreateInstance(type, found.Count);
			for( int i = 0; i < found.Count; i++ )
				a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal readonly List<Type> prefabTypes;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public int layer;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			foreach( Type t in types )
				AddComponent(t);
		}

		// A prefab: not in the scene, only a list of component types for Instantiate.
		internal GameObject(string name, List<Type> types)
		{
			this.name = name;
			prefabTypes = types;
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// On an activation change, Unity also sends OnEnable or OnDisable. This stub only
			// records the flag and sends Awake to behaviours that have just become active.
			activeSelf = value;
			Engine.Awake(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			if( activeInHierarchy && c is MonoBehaviour )
				Engine.Send(c, "Awake", true);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
		internal List<Component> GetComponents() { return new List<Component>(components); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool bAwoken, bStarted;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { mb = this, sMethod = methodName, fTime = Time.time + time, fRate = repeatRate });
		}

		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.mb == this); }
	}

	public class Transform : Component
	{
		Transform _parent;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if( _parent != null )
					_parent.children.Remove(this);
				_parent = value;
				if( value != null )
					value.children.Add(this);
				Engine.Awake(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Position and rotation are read-only here, whereas Unity's can also be set.
		/// </summary>
		public Vector3 position { get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); } }
		public Quaternion rotation { get { return _parent == null ? localRotation : _parent.rotation * localRotation; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if( _parent != null )
				p = _parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}
	}

	// The engine's loop: what the scene holds, and the messages it sends.
	internal static class Engine
	{
		internal class Invoke
		{
			public MonoBehaviour mb;
			public string sMethod;
			public float fTime, fRate;
		}

		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Send(Component c, string sMethod, bool bAwake = false)
		{
			if( bAwake )
			{
				if( c.bAwoken )
					return;
				c.bAwoken = true;
			}
			Type t = c.GetType();
			if( !methods.TryGetValue((t, sMethod), out MethodInfo m) )
			{
				for( Type b = t; m == null && b != typeof(MonoBehaviour); b = b.BaseType )
					m = b.GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(t, sMethod)] = m;
			}
			try
			{
				m?.Invoke(c, null);
			}
			catch( TargetInvocationException e )
			{
				Debug.LogError(e.InnerException);
			}
		}

		// Awake for every behaviour that has just become active in the hierarchy under gbj.
		internal static void Awake(GameObject gbj)
		{
			if( !gbj.activeInHierarchy )
				return;
			foreach( Component c in gbj.GetComponents() )
				if( c is MonoBehaviour && gbj.activeInHierarchy )
					Send(c, "Awake", true);
			for( int i = 0; i < gbj.transform.childCount; i++ )
				Awake(gbj.transform.GetChild(i).gameObject);
		}

		static bool IsRunning(Component c)
		{
			return c is MonoBehaviour mb && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Frame()
		{
			Component[] all = components.ToArray();
			foreach( Component c in all )
			{
				if( IsRunning(c) && !c.bStarted )
				{
					c.bStarted = true;
					Send(c, "Start");
				}
			}
			foreach( Component c in all )
				if( IsRunning(c) && c.bStarted )
					Send(c, "Update");
			foreach( Invoke i in invokes.ToArray() )
			{
				while( invokes.Contains(i) && i.fTime <= Time.time )
				{
					i.fTime += i.fRate;
					if( i.fRate <= 0 )
						invokes.Remove(i);
					Send(i.mb, i.sMethod);
				}
			}
		}

		internal static void Quit()
		{
			foreach( Component c in components.ToArray() )
				if( c is MonoBehaviour )
					Send(c, "OnApplicationQuit");
		}
	}
}
