// Stand-in for Prism's event aggregator (Prism.dll): one event of each type per aggregator.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
	public interface IEventAggregator
	{
		TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
	}

	/// <summary>
	/// Keeps one event of each type. The synchronization context of the thread that creates it is
	/// the UI thread its UIThread subscribers are called on.
	/// </summary>
	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
		private readonly SynchronizationContext _uiThreadContext = SynchronizationContext.Current;

		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			lock (_events)
			{
				EventBase existing;
				if (!_events.TryGetValue(typeof(TEventType), out existing))
				{
					existing = new TEventType { SynchronizationContext = _uiThreadContext };
					_events[typeof(TEventType)] = existing;
				}
				return (TEventType)existing;
			}
		}
	}

	public abstract class EventBase
	{
		public SynchronizationContext SynchronizationContext { get; set; }
	}

	/// <summary>
	/// Where a subscriber is called: on the publishing thread or on the UI thread.
	/// </summary>
	public enum ThreadOption
	{
		PublisherThread,
		UIThread
	}

	/// <summary>
	/// An event with a payload that subscribers receive, each on the thread it asked for.
	/// </summary>
	public class PubSubEvent<TPayload> : EventBase
	{
		private readonly List<KeyValuePair<Action<TPayload>, ThreadOption>> _subscribers = new List<KeyValuePair<Action<TPayload>, ThreadOption>>();

		public void Subscribe(Action<TPayload> action)
		{
			Subscribe(action, ThreadOption.PublisherThread);
		}

		/// <summary>
		/// A UIThread subscription needs the aggregator to have been created on a thread with a
		/// synchronization context.
		/// </summary>
		public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
		{
			if (threadOption == ThreadOption.UIThread && SynchronizationContext == null)
				throw new InvalidOperationException("To use the UIThread option for subscribing, the EventAggregator must be constructed on the UI thread.");
			lock (_subscribers)
			{
				_subscribers.Add(new KeyValuePair<Action<TPayload>, ThreadOption>(action, threadOption));
			}
		}

		public void Publish(TPayload payload)
		{
			List<KeyValuePair<Action<TPayload>, ThreadOption>> subscribers;
			lock (_subscribers)
			{
				subscribers = new List<KeyValuePair<Action<TPayload>, ThreadOption>>(_subscribers);
			}
			foreach (KeyValuePair<Action<TPayload>, ThreadOption> subscriber in subscribers)
			{
				Action<TPayload> action = subscriber.Key;
				switch (subscriber.Value)
				{
					case ThreadOption.UIThread:
						SynchronizationContext.Post(state => action(payload), null);
						break;
					default:
						action(payload);
						break;
				}
			}
		}
	}
}
