/*
 * Delivers event structs to listeners by type: each listener registers for one event type T, and
 * TriggerEvent calls OnMMEvent on every listener registered for that exact type. MMEventRegister
 * gives listeners extension methods that wrap adding and removing themselves.
 */
using System;
using System.Collections.Generic;

namespace MoreMountains.Tools
{
	/// <summary>
	/// A named game event, such as "Save".
	/// </summary>
	public struct MMGameEvent
	{
		public string EventName;

		public MMGameEvent(string newName)
		{
			EventName = newName;
		}
	}

	/// <summary>
	/// Asks the fader to fade in over Duration seconds.
	/// </summary>
	public struct MMFadeInEvent
	{
		public float Duration;

		public MMFadeInEvent(float duration)
		{
			Duration = duration;
		}
	}

	public interface MMEventListener<T>
	{
		void OnMMEvent(T eventType);
	}

	/// <summary>
	/// Sends each event to the listeners of its type.
	/// </summary>
	public static class MMEventManager
	{
		/// <summary>
		/// Keyed by event type; listeners are stored as object and cast back to
		/// MMEventListener&lt;T&gt; when an event fires.
		/// </summary>
		static readonly Dictionary<Type, List<object>> _subscribersList = new Dictionary<Type, List<object>>();

		public static void AddListener<T>(MMEventListener<T> listener) where T : struct
		{
			if (!_subscribersList.ContainsKey(typeof(T)))
			{
				_subscribersList[typeof(T)] = new List<object>();
			}
			// A listener added twice is kept once, so it hears each event once.
			if (!_subscribersList[typeof(T)].Contains(listener))
			{
				_subscribersList[typeof(T)].Add(listener);
			}
		}

		public static void RemoveListener<T>(MMEventListener<T> listener) where T : struct
		{
			if (_subscribersList.ContainsKey(typeof(T)))
			{
				_subscribersList[typeof(T)].Remove(listener);
			}
		}

		public static void TriggerEvent<T>(T newEvent) where T : struct
		{
			List<object> list;
			// An event type that never had a listener returns without effect.
			if (!_subscribersList.TryGetValue(typeof(T), out list))
				return;
			// Loops over a copy, so listeners may add or remove listeners inside OnMMEvent without
			// breaking the loop.
			foreach (MMEventListener<T> listener in list.ToArray())
			{
				listener.OnMMEvent(newEvent);
			}
		}
	}

	public static class MMEventRegister
	{
		public static void MMEventStartListening<T>(this MMEventListener<T> caller) where T : struct
		{
			MMEventManager.AddListener<T>(caller);
		}

		public static void MMEventStopListening<T>(this MMEventListener<T> caller) where T : struct
		{
			MMEventManager.RemoveListener<T>(caller);
		}
	}
}
