/*
 * Wraps a native advertiser assistant built from a service type, serialized discovery info and an
 * optional session. Managed code knows it only by the id string that native code returns. Its
 * static constructor reads _MultipeerInit._initialized, which forces the multipeer type
 * initializer to run before first use. Delegate and Start each pass this object's id to a native
 * function. The nested class turns the delegate's two callbacks into ordinary .NET event handler
 * chains.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.Foundation;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public class MCAdvertiserAssistant : NSObject {

	/*================================================================================*\
	MCAdvertiserAssistant static init
	\*================================================================================*/
		static MCAdvertiserAssistant() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCAdvertiserAssistant class instantiation
	\*================================================================================*/
		public MCAdvertiserAssistant(string serviceType, Dictionary<object, object> info, MCSession session) : base(_newHelper) {
			// perform the interop call
			string newBorn = UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_("MCAdvertiserAssistant", serviceType, _Serializer._Serialize(info), session != null ? session.Uuid : "");
			// assign the uuid that came back from the interop call and finish up (or stop if conditions aren't right)
			if (newBorn != null && newBorn.Length > 0) {
				// Only a non-empty id from native code is adopted; null or empty means no native
				// object came back.
				_Init("MCAdvertiserAssistant", newBorn);
			} else {
				// Clears the id so this wrapper is not tied to any native object.
				_uuid = null;
			}
		}


	/*================================================================================*\
	MCAdvertiserAssistant bindings
	\*================================================================================*/
		public virtual MCAdvertiserAssistantDelegate Delegate {
			set {
				// Native code gets only the delegate's id, never a managed reference; a null
				// delegate is sent as an empty string.
				UP_MCAdvertiserAssistant_set_delegate(Uuid, value != null ? value.Uuid : "");
			}
		}
		public virtual void Start() {
			// Start takes only this object's id, because the service type, discovery info and
			// session were fixed at construction.
			UP_MCAdvertiserAssistant_start(Uuid);
		}


	/*================================================================================*\
	MCAdvertiserAssistant delegating
	\*================================================================================*/
		private _MCAdvertiserAssistantDelegate _Delegate;
		private _MCAdvertiserAssistantDelegate _EventsDelegate { get { if (_Delegate == null) { _Delegate = new _MCAdvertiserAssistantDelegate(); Delegate = _Delegate; } return _Delegate; } }
		public event System.EventHandler<System.EventArgs> DidDismissInvitation { add { _EventsDelegate._DidDismissInvitationHandlers += value; } remove { _EventsDelegate._DidDismissInvitationHandlers -= value; } }
		public event System.EventHandler<System.EventArgs> AssitantWillPresentInvitation { add { _EventsDelegate._AssitantWillPresentInvitationHandlers += value; } remove { _EventsDelegate._AssitantWillPresentInvitationHandlers -= value; } }
		/// <summary>
		/// Turns the abstract delegate into two event handler chains, so several listeners can
		/// subscribe through one native delegate. Each override does nothing when its chain is
		/// empty.
		/// </summary>
		internal class _MCAdvertiserAssistantDelegate : MCAdvertiserAssistantDelegate {
			internal System.EventHandler<System.EventArgs> _DidDismissInvitationHandlers;
			public override void DidDismissInvitation(MCAdvertiserAssistant advertiserAssistant) {
				if (_DidDismissInvitationHandlers != null) {
					_DidDismissInvitationHandlers(advertiserAssistant, System.EventArgs.Empty);
				}
			}

			internal System.EventHandler<System.EventArgs> _AssitantWillPresentInvitationHandlers;
			public override void AssitantWillPresentInvitation(MCAdvertiserAssistant advertiserAssistant) {
				if (_AssitantWillPresentInvitationHandlers != null) {
					_AssitantWillPresentInvitationHandlers(advertiserAssistant, System.EventArgs.Empty);
				}
			}
		}


	/*================================================================================*\
	MCAdvertiserAssistant interop
	\*================================================================================*/
		[DllImport("__Internal")]
		protected static extern void UP_MCAdvertiserAssistant_set_delegate(string objUuid, string value);
        [DllImport("__Internal")]
        protected static extern string UP_MCAdvertiserAssistant_alloc_initWithServiceType_discoveryInfo_session_(string className, string serviceType, string info, string session);
		[DllImport("__Internal")]
		protected static extern void UP_MCAdvertiserAssistant_start(string objUuid);
	}
}
