/*
 * Wraps the native peer-browser view controller, built from a service type and an optional session
 * and referenced by the id string that native code returns. Its static constructor touches
 * _MultipeerInit._initialized so that multipeer native setup happens first. The nested delegate
 * class turns the three browser callbacks into one decision handler and two event chains.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;
using U3DXT.iOS.Native.Foundation;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public class MCBrowserViewController : UIViewController {

	/*================================================================================*\
	MCBrowserViewController static init
	\*================================================================================*/
		static MCBrowserViewController() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCBrowserViewController class instantiation
	\*================================================================================*/
		public MCBrowserViewController(string serviceType, MCSession session) : base(_newHelper) {
			// perform the interop call
			string newBorn = UP_MCBrowserViewController_alloc_initWithServiceType_session_("MCBrowserViewController", serviceType, session != null ? session.Uuid : "");
			// assign the uuid that came back from the interop call and finish up (or stop if conditions aren't right)
			if (newBorn != null && newBorn.Length > 0) {
				// Adopt the id only when native code returned a non-empty one.
				_Init("MCBrowserViewController", newBorn);
			} else {
				// No native controller came back, so the wrapper is left with no id.
				_uuid = null;
			}
		}


	/*================================================================================*\
	MCBrowserViewController bindings
	\*================================================================================*/
		public virtual MCBrowserViewControllerDelegate Delegate {
			set {
				// A null delegate is sent as an empty id.
				UP_MCBrowserViewController_set_delegate(Uuid, value != null ? value.Uuid : "");
			}
		}


	/*================================================================================*\
	MCBrowserViewController delegating
	\*================================================================================*/
		private _MCBrowserViewControllerDelegate _Delegate;
		private _MCBrowserViewControllerDelegate _EventsDelegate { get { if (_Delegate == null) { _Delegate = new _MCBrowserViewControllerDelegate(); Delegate = _Delegate; } return _Delegate; } }
		public System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> ShouldPresentNearbyHandler { set { _EventsDelegate._ShouldPresentNearbyHandler = value; } }
		public event System.EventHandler<System.EventArgs> DidFinish { add { _EventsDelegate._DidFinishHandlers += value; } remove { _EventsDelegate._DidFinishHandlers -= value; } }
		public event System.EventHandler<System.EventArgs> WasCancelled { add { _EventsDelegate._WasCancelledHandlers += value; } remove { _EventsDelegate._WasCancelledHandlers -= value; } }
		internal class _MCBrowserViewControllerDelegate : MCBrowserViewControllerDelegate {
			/// <summary>
			/// This is a single Func rather than an event chain, because the callback must produce
			/// exactly one bool answer.
			/// </summary>
			internal System.Func<MCBrowserViewController, MCPeerID, Dictionary<object, object>, bool> _ShouldPresentNearbyHandler;
			public override bool ShouldPresentNearby(MCBrowserViewController browserViewController, MCPeerID peerID, Dictionary<object, object> info) {
				if (_ShouldPresentNearbyHandler != null) {
					return _ShouldPresentNearbyHandler(browserViewController, peerID, info);
				} else {
					// With no handler set, the answer is false, so the nearby peer is not
					// presented.
					return false;
				}
			}

			/// <summary>
			/// Finish and cancel are plain notifications, so they use EventHandler chains that do
			/// nothing when empty.
			/// </summary>
			internal System.EventHandler<System.EventArgs> _DidFinishHandlers;
			public override void DidFinish(MCBrowserViewController browserViewController) {
				if (_DidFinishHandlers != null) {
					_DidFinishHandlers(browserViewController, System.EventArgs.Empty);
				}
			}

			internal System.EventHandler<System.EventArgs> _WasCancelledHandlers;
			public override void WasCancelled(MCBrowserViewController browserViewController) {
				if (_WasCancelledHandlers != null) {
					_WasCancelledHandlers(browserViewController, System.EventArgs.Empty);
				}
			}
		}


	/*================================================================================*\
	MCBrowserViewController interop
	\*================================================================================*/
		[DllImport("__Internal")]
		protected static extern void UP_MCBrowserViewController_set_delegate(string objUuid, string value);
        /// <summary>
        /// Returns the new controller's id, or null or empty when no native object was created.
        /// </summary>
        [DllImport("__Internal")]
        protected static extern string UP_MCBrowserViewController_alloc_initWithServiceType_session_(string className, string serviceType, string session);
	}
}
