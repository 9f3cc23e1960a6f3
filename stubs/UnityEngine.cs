// Stand-in for Unity, not rebuilt here: the members this project calls.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode{None, Escape, F1, F2}
	public class Sprite {}
	public record WaitForSeconds(float seconds);
	public static class Time { public static float timeScale = 1f; }
	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		/// <summary>
		/// Calls the method on this component alone and throws when it is missing, while Unity
		/// calls it on every MonoBehaviour on the object.
		/// </summary>
		public void SendMessage(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
	}
	public class Transform : Component { public Transform parent; }
	public class MonoBehaviour : Component {
		internal static List<(IEnumerator routine, float due)> routines = new();
		static float clock;

		public static void StartCoroutine(IEnumerator routine){
			if(routine.MoveNext()){ routines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0f))); }
		}

		public static void PlayFrame(float seconds){
			clock += seconds * Time.timeScale;
			foreach(var entry in routines.ToArray()){
				if(entry.due <= clock && routines.Remove(entry)){ StartCoroutine(entry.routine); }
			}
		}
	}
	public class GameObject {
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		public GameObject(string name){ this.name = name; transform = AddComponent<Transform>(); }
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => new T{ gameObject = this };
	}
	public static class Input {
		public static KeyCode down;
		public static bool GetKeyDown(KeyCode key) => key == down;
	}
	public static class Mathf {
		public static int Clamp(int value, int min, int max) => System.Math.Clamp(value, min, max);
	}
	public static class Application {
		public static int loadedLevel, levelCount;
		public static bool isLoadingLevel;
		/// <summary>
		/// Changes loadedLevel at once and drops every routine, while Unity swaps scenes at the end
		/// of the frame.
		/// </summary>
		public static void LoadLevel(int index){ loadedLevel = index; isLoadingLevel = true; MonoBehaviour.routines.Clear(); }
	}
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
	}
	namespace UI {
		public class Text : Component { public string text; }
		public class Image : Component { public Sprite sprite; }
	}
}
