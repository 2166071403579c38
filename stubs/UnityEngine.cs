// Stand-in for the Unity engine, which cannot be had here: only the members that are called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	public class Component : Object { }

	public class MonoBehaviour : Component { }

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		/// <summary>
		/// Unity also gives every new GameObject a Transform component; this stub starts with none.
		/// </summary>
		public GameObject(string name) { this.name = name; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			components.Add(component);
			return component;
		}

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = components.OfType<T>().FirstOrDefault();
			return component != null;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; }
		public int height { get; }
	}

	public struct Vector2
	{
		private readonly float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out var value) ? value : null;
		public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
		public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var value) ? value : new Vector2(1, 1);
	}

	public static class Debug
	{
		/// <summary>
		/// Unity sends this to its own log; here it goes to Console, so redirected console output
		/// captures it.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
	}
}
