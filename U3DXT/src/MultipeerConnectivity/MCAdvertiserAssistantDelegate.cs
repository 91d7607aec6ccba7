/*
 * Base class for managed objects that receive advertiser assistant callbacks from native code.
 * During setup both abstract methods are wrapped in delegates. Each one is registered in
 * _CallbackCache with a static bridge method and this owner, and the key that comes back is handed
 * to native code under this delegate's id. When native code fires a callback, the bridge reads the
 * assistant's id from the args dictionary, gets its wrapper from _ObjectCache, and calls the user
 * method on the main thread.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using U3DXT.iOS.Native.Internals;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public abstract class MCAdvertiserAssistantDelegate : _IosBaseDelegate {

	/*================================================================================*\
	MCAdvertiserAssistantDelegate static init
	\*================================================================================*/
		static MCAdvertiserAssistantDelegate() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCAdvertiserAssistantDelegate class instantiation
	\*================================================================================*/
		public MCAdvertiserAssistantDelegate() : base(_newHelper, "UP_MCAdvertiserAssistantDelegate") {
		}


	/*================================================================================*\
	MCAdvertiserAssistantDelegate bindings
	\*================================================================================*/
		private System.Action<MCAdvertiserAssistant> _advertiserAssistantDidDismissInvitation__handler_ref;
		/// <summary>
		/// The _ref fields keep the registered delegates referenced from this object; native code
		/// holds only cache keys.
		/// </summary>
		private System.Action<MCAdvertiserAssistant> _advertiserAssitantWillPresentInvitation__handler_ref;
		private System.Action<MCAdvertiserAssistant> _advertiserAssistantDidDismissInvitation__handler {
			set {
				// Registering pairs the user delegate with its static bridge and this owner, and
				// the resulting key is sent to native code. Null sends an empty string instead of
				// a key.
				UP_MCAdvertiserAssistantDelegate_set__advertiserAssistantDidDismissInvitation__handler(Uuid, value != null ? _CallbackCache._Add(_set__advertiserAssistantDidDismissInvitation__handler_value_callback, value, this) : "");
			}
		}
		private System.Action<MCAdvertiserAssistant> _advertiserAssitantWillPresentInvitation__handler {
			set {
				UP_MCAdvertiserAssistantDelegate_set__advertiserAssitantWillPresentInvitation__handler(Uuid, value != null ? _CallbackCache._Add(_set__advertiserAssitantWillPresentInvitation__handler_value_callback, value, this) : "");
			}
		}

		/// <summary>
		/// Both methods are abstract, so every concrete subclass implements them. Both handlers are
		/// therefore registered unconditionally, with no optionals list, after the base setup has
		/// run.
		/// </summary>
		protected override void _InitImplementedMethods() {
			base._InitImplementedMethods();
			this._advertiserAssistantDidDismissInvitation__handler_ref = new System.Action<MCAdvertiserAssistant>(this.DidDismissInvitation);
			this._advertiserAssistantDidDismissInvitation__handler = this._advertiserAssistantDidDismissInvitation__handler_ref;
			this._advertiserAssitantWillPresentInvitation__handler_ref = new System.Action<MCAdvertiserAssistant>(this.AssitantWillPresentInvitation);
			this._advertiserAssitantWillPresentInvitation__handler = this._advertiserAssitantWillPresentInvitation__handler_ref;
		}
		public abstract void DidDismissInvitation(MCAdvertiserAssistant advertiserAssistant);

		public abstract void AssitantWillPresentInvitation(MCAdvertiserAssistant advertiserAssistant);
		/// <summary>
		/// Native code supplies args keyed by parameter name; here the key holds the assistant's id
		/// string, which _ObjectCache._Create turns into a wrapper. The work is queued on the main
		/// thread and null is returned at once, because the callback has no result to give back.
		/// </summary>
		private static object _set__advertiserAssistantDidDismissInvitation__handler_value_callback(System.Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
			CoreXT.RunOnMainThread(() => {
				System.Action<MCAdvertiserAssistant> _callback = _callbackGeneric as System.Action<MCAdvertiserAssistant>;
				MCAdvertiserAssistant __advertiserAssistant__ = _ObjectCache._Create(typeof(MCAdvertiserAssistant), args["advertiserAssistant"] as string) as MCAdvertiserAssistant;
				_callback(__advertiserAssistant__);
			});
			return null;
		}
		/// <summary>
		/// Same bridge for the will-present callback: it resolves the assistant from its id and
		/// calls the handler on the main thread.
		/// </summary>
		private static object _set__advertiserAssitantWillPresentInvitation__handler_value_callback(System.Delegate _callbackGeneric, System.Collections.Generic.Dictionary<string, object> args) {
			CoreXT.RunOnMainThread(() => {
				System.Action<MCAdvertiserAssistant> _callback = _callbackGeneric as System.Action<MCAdvertiserAssistant>;
				MCAdvertiserAssistant __advertiserAssistant__ = _ObjectCache._Create(typeof(MCAdvertiserAssistant), args["advertiserAssistant"] as string) as MCAdvertiserAssistant;
				_callback(__advertiserAssistant__);
			});
			return null;
		}


	/*================================================================================*\
	MCAdvertiserAssistantDelegate interop
	\*================================================================================*/
		[DllImport("__Internal")]
		protected static extern void UP_MCAdvertiserAssistantDelegate_set__advertiserAssistantDidDismissInvitation__handler(string objUuid, string value);
		[DllImport("__Internal")]
		protected static extern void UP_MCAdvertiserAssistantDelegate_set__advertiserAssitantWillPresentInvitation__handler(string objUuid, string value);
	}
}
