/*
 * Stand-in for the Unity engine's input, camera and physics, not Unity itself. The program that plays
 * the engine's part feeds a key, a mouse press or a touch, which holds for one frame; a touch that
 * begins also reads as a press of mouse button 0, as Unity's mouse simulation does. A screen point is
 * a world point, and a ray hits the topmost active sprite whose box (position ± scale/2) holds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<string> keys = new HashSet<string>();
		static readonly List<Touch> touches = new List<Touch>();
		internal static bool clicked;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => touches.Count;

		public static bool GetKeyDown(string name) => keys.Contains(name);
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyUp(string name) => keys.Contains(name);
		public static bool GetMouseButtonDown(int button) => button == 0 && (clicked || touches.Count > 0);
		public static Touch GetTouch(int index) => touches[index];

		/// <summary>The key goes down, is held and comes up in the next frame.</summary>
		public static void PressKey(string name) => keys.Add(name);

		public static void Click(Vector2 point)
		{
			clicked = true;
			mousePosition = point;
		}

		public static void AddTouch(Vector2 point) => touches.Add(new Touch { phase = TouchPhase.Began, position = point });

		internal static void Clear()
		{
			keys.Clear();
			touches.Clear();
			clicked = false;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Camera
	{
		public static Camera main { get; } = new Camera();

		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			SpriteRenderer top = null;
			foreach (var g in Engine.All().Where(g => g.activeInHierarchy))
			{
				var s = g.GetComponent<SpriteRenderer>();
				Vector3 p = g.transform.position, size = g.transform.localScale;
				if (s != null && Math.Abs(ray.origin.x - p.x) <= size.x / 2 && Math.Abs(ray.origin.y - p.y) <= size.y / 2
					&& (top == null || s.sortingOrder >= top.sortingOrder))
					top = s;
			}
			hitInfo = new RaycastHit { transform = top?.transform };
			return top != null;
		}
	}
}
