// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): only the members the game calls. Not Unity; Host runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Deep copy of a GameObject with its children and components, kept as active as the original.
		public static Object Instantiate(Object original)
		{
			GameObject go = (GameObject)original;
			GameObject copy = new GameObject(go.name + "(Clone)");
			copy.activeSelf = go.activeSelf;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localScale = go.transform.localScale;
			copy.transform.localEulerAngles = go.transform.localEulerAngles;
			foreach (Component c in go.components.Skip(1))
			{
				Component cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				if (cc is Renderer r) {r.material = r.material.Copy();}
				if (cc is MonoBehaviour mb) {mb.started = false;}
				copy.components.Add(cc);
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				GameObject childCopy = (GameObject)Instantiate(child.gameObject);
				childCopy.name = child.gameObject.name;
				childCopy.transform.parent = copy.transform;
			}
			return copy;
		}

		// The object leaves the scene at once.
		public static void Destroy(Object obj)
		{
			// Destroying a component removes its whole GameObject in this stub, unlike Unity,
			// which removes only that component.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.parent = null;
			// Unity would keep the object until after the current frame's Update loop.
			Host.roots.Remove(go);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Host.AllActive().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Calls a message method of this behaviour, public or private, if it has one.
		internal bool Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName);
			if (method == null) {return false;}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] {value};
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform {gameObject = this});
			Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } }

		public void SetActive(bool value)
		{
			// Only the flag changes here: no OnEnable or OnDisable message is sent, unlike Unity.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T {gameObject = this};
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				received |= mb.Call(methodName, value);
			}
			if (!received) {Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");}
		}

		// "/Name" finds an active root object, "Name" any active object.
		public static GameObject Find(string name)
		{
			IEnumerable<GameObject> found = name.StartsWith("/") ? Host.roots.Where(go => go.activeSelf) : Host.AllActive();
			return found.FirstOrDefault(go => go.name == name.TrimStart('/'));
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) {parentTransform.children.Remove(this);} else {Host.roots.Remove(gameObject);}
				parentTransform = value;
				if (value != null) {value.children.Add(this);} else {Host.roots.Add(gameObject);}
			}
		}

		public Transform Find(string childName)
		{
			return children.FirstOrDefault(t => t.gameObject.name == childName);
		}
	}
}
