/*
 * Stand-in for Unity's UI, scene management and event system, and for its analytics and ad services,
 * not the real ones: the members that the game's scripts call. Analytics prints each event; the ad
 * service is always ready and a shown video plays to its end at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color32 color;
	}

	public class Slider : Component
	{
		public float value;
	}

	public class GridLayoutGroup : Component { }

	public class VerticalLayoutGroup : Component { }

	public class Button : Component
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			internal readonly List<Action> calls = new List<Action>();

			public void AddListener(Action call) => calls.Add(call);

			public void Invoke() => calls.ForEach(call => call());
		}

		// A clone's button calls the clone's own behaviours, as the copied scene wiring does in Unity.
		internal override void Remap(IDictionary<object, object> copies)
		{
			var calls = onClick.calls;
			onClick = new ButtonClickedEvent();
			foreach (var call in calls)
				onClick.AddListener(call.Target != null && copies.TryGetValue(call.Target, out object target)
					? (Action)Delegate.CreateDelegate(typeof(Action), target, call.Method) : call);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		public bool IsPointerOverGameObject() => false;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Console.WriteLine("analytics: " + customEventName + string.Concat(eventData.Select(e => " " + e.Key + "=" + e.Value)));
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId) => Show(placementId, new ShowOptions());

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("ad: " + placementId + " played to its end");
			showOptions.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
