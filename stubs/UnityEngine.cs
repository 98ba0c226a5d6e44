// A plain stand-in for the Unity engine, which is not rebuilt here: one scene of GameObjects,
// components called by method name, a clock and lines on standard output in place of a screen.
// It holds only what the project's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// There is one scene, so nothing is unloaded.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			GameObject copy=new GameObject(original.name+"(Clone)");
			Debug.Log("Instantiate "+copy.name);
			return copy;
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }

		// Runs the coroutine's steps at once, waiting out each WaitForSeconds.
		public void StartCoroutine(string methodName)
		{
			IEnumerator steps=(IEnumerator)Call(methodName);
			while(steps.MoveNext())
			{
				if(steps.Current is WaitForSeconds wait)
					Thread.Sleep((int)(wait.seconds*1000));
			}
		}

		public void Invoke(string methodName, float time)
		{
			Debug.Log("Invoke "+methodName+" in "+time+"s");
			Thread.Sleep((int)(time*1000));
			Call(methodName);
		}

		internal bool Receives(string methodName)
		{
			return Method(methodName)!=null;
		}

		internal object Call(string methodName)
		{
			return Method(methodName).Invoke(this,null);
		}

		MethodInfo Method(string methodName)
		{
			return GetType().GetMethod(methodName,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic);
		}
	}

	public class GameObject : Object
	{
		static readonly List<GameObject> scene=new List<GameObject>();
		readonly List<MonoBehaviour> components=new List<MonoBehaviour>();
		public string tag;

		public GameObject(string name)
		{
			this.name=name;
			scene.Add(this);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return scene.Find(o => o.tag==tag);
		}

		public T GetComponent<T>() where T : MonoBehaviour
		{
			return (T)components.Find(c => c is T);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component=new T();
			component.gameObject=this;
			components.Add(component);
			if(component.Receives("Awake"))
				component.Call("Awake");
			return component;
		}

		// Calls the method on each component that has it, as the engine does for Start and for
		// UI buttons.
		public void SendMessage(string methodName)
		{
			List<MonoBehaviour> receivers=components.FindAll(c => c.Receives(methodName));
			if(receivers.Count==0)
				Debug.Log("SendMessage "+methodName+" has no receiver!");
			foreach(MonoBehaviour component in receivers)
				component.Call(methodName);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds=seconds;
		}
	}

	public static class Time
	{
		static readonly Stopwatch clock=Stopwatch.StartNew();

		public static float time { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		// No browser here: the address is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL "+url);
		}
	}

	public static class Resources
	{
		// Prefabs are engine assets: each is a blank placeholder named after its path.
		public static Object Load(string path)
		{
			return new GameObject(path);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string,int> ints=new Dictionary<string,int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key,out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key]=value;
		}
	}

	// No renderer: no button is ever pressed.
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	// Nothing is drawn, so the position is not kept.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Screen
	{
		public static int width { get { return 0; } }
	}
}
