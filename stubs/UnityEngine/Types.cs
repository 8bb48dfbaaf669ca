/*
 * Stand-in for the Unity engine's value types, assets and services, not Unity itself: what the
 * game's scripts call. Sound and log calls print; resources come from the Resources folder beside
 * the program.
 */
using System;
using System.IO;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Makes a sprite from a name alone, with no texture; Unity's Sprite has no public
		/// constructor and is made by Sprite.Create.
		/// </summary>
		public Sprite(string name) => this.name = name;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) => this.text = text;
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// Only prints the clip's name, where Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A TextAsset from PATH.xml or a Sprite for PATH.png, or null where there is neither.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".xml"))
				return new TextAsset(File.ReadAllText(file + ".xml"));
			return File.Exists(file + ".png") ? new Sprite(Path.GetFileName(path)) : null;
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
		public static void LogError(object message) => Console.WriteLine("error: " + message);
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.GetTempPath();
		public static event Action quitting;

		/// <summary>
		/// Only raises quitting, whereas Unity also ends the player.
		/// </summary>
		public static void Quit() => quitting?.Invoke();
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		/// <summary>max is exclusive.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}
}
