/*
 * Base class for managed receivers of browser view controller callbacks. Setup always registers
 * DidFinish and WasCancelled. It registers ShouldPresentNearby only when a subclass overrides it,
 * and then reports that optional selector to native code. Finish and cancel are queued to the main
 * thread. The should-present bridge instead runs at once on the calling thread and returns its
 * serialized bool to native code.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using U3DXT.iOS.Native.Internals;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public abstract class MCBrowserViewControllerDelegate : _IosBaseDelegate {

	/*================================================================================*\
	MCBrowserViewControllerDelegate static init
	\*================================================================================*/
		static MCBrowserViewControllerDelegate() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCBrowserViewControllerDelegate class instantiation
	\*================================================================================*/
		public MCBrowserViewControllerDelegate() : base(_newHelper, "UP_MCBrowserViewControllerDelegate") {
		}


	/*================================================================================*\
	MCBrowserViewControllerDelegate bindings
	\*================================================================================*/
		private System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> _browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref;
		private System.Action<MCBrowserViewController> _browserViewControllerDidFinish__handler_ref;
		private System.Action<MCBrowserViewController> _browserViewControllerWasCancelled__handler_ref;
		/// <summary>
		/// Each setter stores the delegate in _CallbackCache with its static bridge and this owner,
		/// then passes the key to native code under this delegate's id. Null sends an empty string.
		/// </summary>
		private System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> _browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler {
			set {
				UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler(Uuid, value != null ? _CallbackCache._Add(_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_value_callback, value, this) : "");
			}
		}
		private System.Action<MCBrowserViewController> _browserViewControllerDidFinish__handler {
			set {
				UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler(Uuid, value != null ? _CallbackCache._Add(_set__browserViewControllerDidFinish__handler_value_callback, value, this) : "");
			}
		}
		private System.Action<MCBrowserViewController> _browserViewControllerWasCancelled__handler {
			set {
				UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler(Uuid, value != null ? _CallbackCache._Add(_set__browserViewControllerWasCancelled__handler_value_callback, value, this) : "");
			}
		}

		protected override void _InitImplementedMethods() {
			base._InitImplementedMethods();
			// Comparing against this base type shows whether the virtual optional method was
			// overridden.
			var _type_ = typeof(MCBrowserViewControllerDelegate);
			var _optionals_ = new System.Collections.Generic.List<string>();
			// A delegate bound to a virtual method reports the most derived override as
			// DeclaringType. For example, a subclass Picker that overrides ShouldPresentNearby
			// yields Picker, not MCBrowserViewControllerDelegate, so the handler is registered.
			// Without an override the check fails and nothing is registered.
			if (new System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool>(this.ShouldPresentNearby).Method.DeclaringType != _type_) {
				this._browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref = new System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool>(this.ShouldPresentNearby);
				this._browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler = this._browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_ref;
				// Records the Objective-C selector of the optional method this instance
				// implements.
				_optionals_.Add("browserViewController:shouldPresentNearbyPeer:withDiscoveryInfo:");
			}
			// The required methods are abstract, so they are wired without any check.
			this._browserViewControllerDidFinish__handler_ref = new System.Action<MCBrowserViewController>(this.DidFinish);
			this._browserViewControllerDidFinish__handler = this._browserViewControllerDidFinish__handler_ref;
			this._browserViewControllerWasCancelled__handler_ref = new System.Action<MCBrowserViewController>(this.WasCancelled);
			this._browserViewControllerWasCancelled__handler = this._browserViewControllerWasCancelled__handler_ref;
			// Native code is told about optionals only when at least one was found, and the list
			// is sent serialized.
			if (_optionals_.Count > 0) {
				_IosBaseDelegate.UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(_optionals_));
			}
		}
		/// <summary>
		/// This default is used only when the method is not overridden. In that case the override
		/// check fails, so native code is never given a handler for it.
		/// </summary>
		public virtual bool ShouldPresentNearby(MCBrowserViewController browserViewController, MCPeerID peerID, Dictionary<object, object> info) {
			return false;
		}

		public abstract void DidFinish(MCBrowserViewController browserViewController);

		public abstract void WasCancelled(MCBrowserViewController browserViewController);
		/// <summary>
		/// Runs synchronously on the calling thread instead of being queued to the main thread. The
		/// bool result has to be serialized and returned to native code before this method exits.
		/// </summary>
		private static object _set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler_value_callback(System.Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
			System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> _callback = _callbackGeneric as System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool>;
			MCBrowserViewController __browserViewController__ = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
			MCPeerID __peerID__ = _ObjectCache._Create(typeof(MCPeerID), args["peerID"] as string) as MCPeerID;
			// Discovery info arrives serialized and is turned back into a dictionary; the cast
			// yields null if the result is not one.
			Dictionary<object, object> __info__ = _Serializer._Deserialize(args["info"]) as Dictionary<object, object>;
			return _Serializer._Serialize(_callback(__browserViewController__, __peerID__, __info__));
		}
		/// <summary>
		/// Notification bridges queue the handler on the main thread and return null at once,
		/// because native code needs no result.
		/// </summary>
		private static object _set__browserViewControllerDidFinish__handler_value_callback(System.Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
			CoreXT.RunOnMainThread(() => {
				System.Action<MCBrowserViewController> _callback = _callbackGeneric as System.Action<MCBrowserViewController>;
				MCBrowserViewController __browserViewController__ = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
				_callback(__browserViewController__);
			});
			return null;
		}
		/// <summary>
		/// Resolves the controller from its id in args and calls the cancel handler on the main
		/// thread.
		/// </summary>
		private static object _set__browserViewControllerWasCancelled__handler_value_callback(System.Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
			CoreXT.RunOnMainThread(() => {
				System.Action<MCBrowserViewController> _callback = _callbackGeneric as System.Action<MCBrowserViewController>;
				MCBrowserViewController __browserViewController__ = _ObjectCache._Create(typeof(MCBrowserViewController), args["browserViewController"] as string) as MCBrowserViewController;
				_callback(__browserViewController__);
			});
			return null;
		}


	/*================================================================================*\
	MCBrowserViewControllerDelegate interop
	\*================================================================================*/
		[DllImport("__Internal")]
		protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewController_shouldPresentNearbyPeer_withDiscoveryInfo__handler(string objUuid, string value);
		[DllImport("__Internal")]
		protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewControllerDidFinish__handler(string objUuid, string value);
		[DllImport("__Internal")]
		protected static extern void UP_MCBrowserViewControllerDelegate_set__browserViewControllerWasCancelled__handler(string objUuid, string value);
	}
}
