/*
 * The native default notification center. AddObserver registers the handler in _CallbackCache and
 * hands native code the key with the notification name and the object's id; when native code posts
 * a matching notification the handler runs on the main thread with the posting object as sender.
 * RemoveObserver takes the same name, object and handler, and native code forgets that observer.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using U3DXT.Core;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.Foundation {
	public class NSNotificationCenter : NSObject {
		private static NSNotificationCenter _defaultCenter;

		private class _Observer {
			internal string name;
			internal NSObject obj;
			internal System.EventHandler<NSNotificationEventArgs> handler;
			internal string key;
		}
		private readonly List<_Observer> _observers = new List<_Observer>();

		protected NSNotificationCenter(_NewHelper helper) : base(helper) {
		}

		public static NSNotificationCenter DefaultCenter() {
			if (_defaultCenter == null) {
				_defaultCenter = new NSNotificationCenter(_newHelper);
				_defaultCenter._Init("NSNotificationCenter", UP_NSNotificationCenter_defaultCenter());
			}
			return _defaultCenter;
		}

		public virtual void AddObserver(string name, NSObject obj, System.EventHandler<NSNotificationEventArgs> handler) {
			string key = _CallbackCache._Add(_notification_callback, handler, this);
			_observers.Add(new _Observer { name = name, obj = obj, handler = handler, key = key });
			UP_NSNotificationCenter_addObserver(Uuid, name, obj != null ? obj.Uuid : "", key);
		}

		public virtual void RemoveObserver(string name, NSObject obj, System.EventHandler<NSNotificationEventArgs> handler) {
			_Observer found = _observers.Find(o => o.name == name && o.obj == obj && o.handler == handler);
			if (found != null) {
				_observers.Remove(found);
				UP_NSNotificationCenter_removeObserver(Uuid, found.key);
				_CallbackCache._Remove(found.key);
			}
		}

		private static object _notification_callback(System.Delegate _callbackGeneric, Dictionary<string, object> args) {
			CoreXT.RunOnMainThread(() => {
				System.EventHandler<NSNotificationEventArgs> _callback = _callbackGeneric as System.EventHandler<NSNotificationEventArgs>;
				NSObject __obj__ = _ObjectCache._Create(typeof(NSObject), args["object"] as string) as NSObject;
				Dictionary<object, object> __userInfo__ = _Serializer._Deserialize(args["userInfo"]) as Dictionary<object, object>;
				_callback(__obj__, new NSNotificationEventArgs(args["name"] as string, __obj__, __userInfo__));
			});
			return null;
		}

		[DllImport("__Internal")]
		protected static extern string UP_NSNotificationCenter_defaultCenter();
		[DllImport("__Internal")]
		protected static extern void UP_NSNotificationCenter_addObserver(string objUuid, string name, string obj, string key);
		[DllImport("__Internal")]
		protected static extern void UP_NSNotificationCenter_removeObserver(string objUuid, string key);
	}
}
