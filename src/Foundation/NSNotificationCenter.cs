/*
 * Lets managed code subscribe to and unsubscribe from native notifications by name and optional
 * sender. Adding an observer registers the delegate in _CallbackCache, asks the native center to
 * observe on the main operation queue with that callback id, and records an ObserverEntry in a
 * static list. When a notification arrives, the static block callback wraps it as an
 * NSNotification and calls the stored delegate. Removal looks up the matching entry by name,
 * sender id, delegate method and target, then drops the cached callback and the native observer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public partial class NSNotificationCenter : NSObject
	{
		//
		// constructor
		//

		static NSNotificationCenter()
		{
			// The list is static, so observers added through any NSNotificationCenter instance
			// land in this one shared list.
			_observers = new List<ObserverEntry>();
			if(_CoreInit._initialized) return;
		}

		//
		// public methods
		//

		// Instance methods

		public void AddObserver(string notificationName, NSObject sender, EventHandler<NSNotificationEventArgs> eventDelegate)
		{
			_AddObserver(notificationName, sender, eventDelegate);
		}

		private void _AddObserver (string notificationName, NSObject srcObj, Delegate observer)
		{
			// A null delegate is rejected before anything is registered, so no cache entry or
			// native observer is left behind.
			if (observer == null) throw new Core.TELREVIKException ("Observer cannot be null.");

			ObserverEntry oe = new ObserverEntry();
			oe.notificationName = notificationName;
			// A null sender is stored as a null id, and RemoveObserver must then also be given a
			// null sender to match this entry.
			oe.srcObjUuid = (srcObj == null) ? null : srcObj.Uuid;
			// Storing method and target instead of the delegate lets RemoveObserver match a fresh
			// delegate made from the same method group, for example passing OnNote to both calls.
			oe.delegateMethod = observer.Method;
			oe.delegateTarget = observer.Target;
			// The callback id ties the native block to this delegate; when the block fires, the
			// static callback below receives the delegate back.
			oe.callbackUuid = TELREVIK.iOS.Native.Internals._CallbackCache._Add(_addObserverForName_object_queue_usingBlock__block_callback, observer, this);
			// The token returned by the native add call is kept because the native removeObserver
			// needs it later.
			oe.observerObj = _Serializer._Deserialize(UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_(Uuid, notificationName, _Serializer._Serialize(srcObj), NSOperationQueue.MainQueue().Uuid, oe.callbackUuid));
			_observers.Add(oe);
		}

		public void RemoveObserver(string notificationName, NSObject sender, EventHandler<NSNotificationEventArgs> eventDelegate)
		{
			_RemoveObserver(notificationName, sender, eventDelegate);
		}

		private void _RemoveObserver (string notificationName, NSObject srcObj, Delegate observer)
		{
			if (observer == null) throw new Core.TELREVIKException ("Observer cannot be null.");
			
			string srcObjUuid = (srcObj == null) ? null : srcObj.Uuid;
			MethodInfo delegateMethod = observer.Method;
			object delegateTarget = observer.Target;
			
			// Only the first matching entry is removed, so a handler added twice needs two
			// RemoveObserver calls; when nothing matches, nothing happens.
			foreach (ObserverEntry oe in _observers) {
				// delegateTarget is compared by reference because both sides are typed object; for
				// a static method both targets are null and they match.
				if (oe.notificationName == notificationName &&
				    oe.srcObjUuid == srcObjUuid &&
				    oe.delegateMethod == delegateMethod &&
				    oe.delegateTarget == delegateTarget	) {
					
					// The cached callback is dropped first, and then the native observer is
					// unregistered using its serialized token.
					TELREVIK.iOS.Native.Internals._CallbackCache._Remove(oe.callbackUuid);
					UP_NSNotificationCenter_removeObserver_(Uuid, _Serializer._Serialize(oe.observerObj));
					_observers.Remove(oe);
					// The break is required, because removing from the list and then letting the
					// foreach continue would throw on the next iteration.
					break;
				}
			}
		}

		/// <summary>
		/// Receives the delegate stored in _CallbackCache together with the native block's
		/// arguments, where args["note"] holds the notification id.
		/// </summary>
		private static object _addObserverForName_object_queue_usingBlock__block_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
		{
			var note = _ObjectCache._Create(typeof(NSNotification), (args["note"] as string)) as NSNotification;
			// An Action<NSNotification> delegate is called with the notification alone; any other
			// delegate is treated as an EventHandler<NSNotificationEventArgs>.
			Action<NSNotification> justNote = _callbackGeneric as Action<NSNotification>;
			if(null != justNote) {
				justNote(note);
			} else {
				EventHandler<NSNotificationEventArgs> noteAndSender = _callbackGeneric as EventHandler<NSNotificationEventArgs>;
				// The notification's object becomes the sender, so a handler gets whatever
				// Object() deserializes to as its first argument.
				noteAndSender(note.Object(), new NSNotificationEventArgs(note));
			}

			
			// The block returns nothing to native code.
			return null;
		}

		public static NSNotificationCenter DefaultCenter()
		{
			// Each call asks native code for the default center's id and wraps it through
			// _ObjectCache.
			string objUuid = UP_NSNotificationCenter_defaultCenter();
			return _ObjectCache._Create(typeof(NSNotificationCenter), objUuid) as NSNotificationCenter;
		}

	}

	public partial class NSNotificationCenter
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_")]
		protected extern static string UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_(string objUuid, string name, string obj, string queueUuid, string block);

		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_removeObserver_")]
		protected extern static void UP_NSNotificationCenter_removeObserver_(string objUuid, string observer);

		[DllImport("__Internal", EntryPoint="UP_NSNotificationCenter_defaultCenter")]
		protected extern static string UP_NSNotificationCenter_defaultCenter();

		#endregion

		/// <summary>
		/// What identifies an observer for RemoveObserver, and the native observer to unregister.
		/// </summary>
		private class ObserverEntry
		{
			public string notificationName;
			public string srcObjUuid;
			public MethodInfo delegateMethod;
			public object delegateTarget;
			/// <summary>
			/// Key of the delegate in _CallbackCache, removed again by RemoveObserver.
			/// </summary>
			public string callbackUuid;
			/// <summary>
			/// Token returned by the native add call; it is serialized back for the native
			/// removeObserver.
			/// </summary>
			public object observerObj;
		}

		private static List<ObserverEntry> _observers;
	}

}
