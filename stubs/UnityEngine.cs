// Stand-in for the Unity engine, which these machines don't have: only the members that the ad
// scripts use. The host (the example or a test) plays Unity's part: it adds the components to a
// GameObject, sets Time.deltaTime and sends Awake, Start, Update and the plugins' messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Removes a component from its GameObject.
		public static void Destroy(Object _object)
		{
			Component component = _object as Component;
			if (component != null && component.gameObject != null)
			{
				component.gameObject.components.Remove(component);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// T may be a class or an interface.
		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string _methodName)
		{
			SendMessage(_methodName, null);
		}

		// Calls the named method, public or private, on each component that has it, with the value
		// when the method takes one.
		public void SendMessage(string _methodName, object _value)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { _value });
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("APPLICATION - Quit: the app closes");
		}
	}

	public static class Debug
	{
		public static void Log(object _message)
		{
			Console.WriteLine(_message);
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string _header)
		{
		}
	}

	// Kept in PlayerPrefs.txt in the working directory, one "key=value" a line, so that what Save
	// writes reaches the next run.
	public static class PlayerPrefs
	{
		private const string FilePath = "PlayerPrefs.txt";
		private static Dictionary<string, int> values = Load();

		private static Dictionary<string, int> Load()
		{
			Dictionary<string, int> loaded = new Dictionary<string, int>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] pair = line.Split('=');
					loaded[pair[0]] = int.Parse(pair[1]);
				}
			}
			return loaded;
		}

		public static void SetInt(string _key, int _value)
		{
			values[_key] = _value;
		}

		public static int GetInt(string _key, int _defaultValue)
		{
			int value;
			return values.TryGetValue(_key, out value) ? value : _defaultValue;
		}

		public static bool HasKey(string _key)
		{
			return values.ContainsKey(_key);
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll()
		{
			values.Clear();
			File.Delete(FilePath);
		}
	}
}
