/*
 * Wraps a native session created for a local peer and identified by the id string that native code
 * returns; the peer itself is passed only by its own id. Setting Delegate hands native code the
 * delegate's id, which is how session events reach managed code. The nested delegate class
 * forwards those events to handler chains, packing each callback's arguments into a read-only
 * EventArgs class. It keeps a single decision handler for certificates.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.Foundation;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public class MCSession : NSObject {

	/*================================================================================*\
	MCSession static init
	\*================================================================================*/
		static MCSession() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCSession class instantiation
	\*================================================================================*/
		public MCSession(MCPeerID myPeerID) : base(_newHelper) {
			// perform the interop call
			string newBorn = UP_MCSession_alloc_initWithPeer_("MCSession", myPeerID != null ? myPeerID.Uuid : "");
			// assign the uuid that came back from the interop call and finish up (or stop if conditions aren't right)
			if (newBorn != null && newBorn.Length > 0) {
				// A non-empty id means a native session was created; a null peer is sent as an
				// empty id.
				_Init("MCSession", newBorn);
			} else {
				// No native session came back, so the wrapper is left with no id.
				_uuid = null;
			}
		}


	/*================================================================================*\
	MCSession bindings
	\*================================================================================*/
		public virtual MCSessionDelegate Delegate {
			set {
				// Native code receives only the delegate's id, and null is sent as an empty
				// string.
				UP_MCSession_set_delegate(Uuid, value != null ? value.Uuid : "");
			}
		}


	/*================================================================================*\
	MCSession delegating
	\*================================================================================*/
		private _MCSessionDelegate _Delegate;
		private _MCSessionDelegate _EventsDelegate { get { if (_Delegate == null) { _Delegate = new _MCSessionDelegate(); Delegate = _Delegate; } return _Delegate; } }
		public event System.EventHandler<DidFinishReceivingResourceWithNameEventArgs> DidFinishReceivingResourceWithName { add { _EventsDelegate._DidFinishReceivingResourceWithNameHandlers += value; } remove { _EventsDelegate._DidFinishReceivingResourceWithNameHandlers -= value; } }
		public System.Func<MCSession, object[], MCPeerID, bool> DidReceiveCertificateHandler { set { _EventsDelegate._DidReceiveCertificateHandler = value; } }
		public event System.EventHandler<DidReceiveEventArgs> DidReceive { add { _EventsDelegate._DidReceiveHandlers += value; } remove { _EventsDelegate._DidReceiveHandlers -= value; } }
		public event System.EventHandler<DidStartReceivingResourceWithNameEventArgs> DidStartReceivingResourceWithName { add { _EventsDelegate._DidStartReceivingResourceWithNameHandlers += value; } remove { _EventsDelegate._DidStartReceivingResourceWithNameHandlers -= value; } }
		public event System.EventHandler<DidChangeEventArgs> DidChange { add { _EventsDelegate._DidChangeHandlers += value; } remove { _EventsDelegate._DidChangeHandlers -= value; } }
		internal class _MCSessionDelegate : MCSessionDelegate {
			internal System.EventHandler<DidFinishReceivingResourceWithNameEventArgs> _DidFinishReceivingResourceWithNameHandlers;
			public override void DidFinishReceivingResourceWithName(MCSession session, string resourceName, MCPeerID peerID, NSURL localURL, NSError error) {
				if (_DidFinishReceivingResourceWithNameHandlers != null) {
					_DidFinishReceivingResourceWithNameHandlers(session, new DidFinishReceivingResourceWithNameEventArgs(resourceName, peerID, localURL, error));
				}
			}

			/// <summary>
			/// A certificate check needs one bool answer, so a single Func is kept instead of an
			/// event chain.
			/// </summary>
			internal System.Func<MCSession, object[], MCPeerID, bool> _DidReceiveCertificateHandler;
			public override bool DidReceiveCertificate(MCSession session, object[] certificate, MCPeerID peerID) {
				if (_DidReceiveCertificateHandler != null) {
					return _DidReceiveCertificateHandler(session, certificate, peerID);
				} else {
					// With no handler set, the answer is false, which refuses the peer's
					// certificate.
					return false;
				}
			}

			/// <summary>
			/// Each received data message becomes a DidReceiveEventArgs holding the data and the
			/// sending peer.
			/// </summary>
			internal System.EventHandler<DidReceiveEventArgs> _DidReceiveHandlers;
			public override void DidReceive(MCSession session, NSData data, MCPeerID peerID) {
				if (_DidReceiveHandlers != null) {
					_DidReceiveHandlers(session, new DidReceiveEventArgs(data, peerID));
				}
			}

			internal System.EventHandler<DidStartReceivingResourceWithNameEventArgs> _DidStartReceivingResourceWithNameHandlers;
			public override void DidStartReceivingResourceWithName(MCSession session, string resourceName, MCPeerID peerID, NSProgress progress) {
				if (_DidStartReceivingResourceWithNameHandlers != null) {
					_DidStartReceivingResourceWithNameHandlers(session, new DidStartReceivingResourceWithNameEventArgs(resourceName, peerID, progress));
				}
			}

			/// <summary>
			/// A peer state change carries the peer and its new MCSessionState.
			/// </summary>
			internal System.EventHandler<DidChangeEventArgs> _DidChangeHandlers;
			public override void DidChange(MCSession session, MCPeerID peerID, MCSessionState state) {
				if (_DidChangeHandlers != null) {
					_DidChangeHandlers(session, new DidChangeEventArgs(peerID, state));
				}
			}
		}

		/// <summary>
		/// The fields are readonly and set once in the constructor, so one handler cannot alter
		/// what later subscribers see.
		/// </summary>
		public class DidFinishReceivingResourceWithNameEventArgs : System.EventArgs {
			public readonly string resourceName;
			public readonly MCPeerID peerID;
			public readonly NSURL localURL;
			/// <summary>
			/// The error from the finish callback is stored alongside localURL, so a handler can
			/// tell a failed transfer from a completed one.
			/// </summary>
			public readonly NSError error;
			public DidFinishReceivingResourceWithNameEventArgs(string resourceName, MCPeerID peerID, NSURL localURL, NSError error) {
				this.resourceName = resourceName;
				this.peerID = peerID;
				this.localURL = localURL;
				this.error = error;
			}
		}

		public class DidReceiveEventArgs : System.EventArgs {
			public readonly NSData data;
			public readonly MCPeerID peerID;
			public DidReceiveEventArgs(NSData data, MCPeerID peerID) {
				this.data = data;
				this.peerID = peerID;
			}
		}

		public class DidStartReceivingResourceWithNameEventArgs : System.EventArgs {
			public readonly string resourceName;
			public readonly MCPeerID peerID;
			/// <summary>
			/// The progress object of the transfer that has just started is passed through as
			/// given.
			/// </summary>
			public readonly NSProgress progress;
			public DidStartReceivingResourceWithNameEventArgs(string resourceName, MCPeerID peerID, NSProgress progress) {
				this.resourceName = resourceName;
				this.peerID = peerID;
				this.progress = progress;
			}
		}

		public class DidChangeEventArgs : System.EventArgs {
			public readonly MCPeerID peerID;
			public readonly MCSessionState state;
			public DidChangeEventArgs(MCPeerID peerID, MCSessionState state) {
				this.peerID = peerID;
				this.state = state;
			}
		}


	/*================================================================================*\
	MCSession interop
	\*================================================================================*/
		[DllImport("__Internal")]
		protected static extern void UP_MCSession_set_delegate(string objUuid, string value);
        /// <summary>
        /// Returns the new session's id, or null or empty when no native session was made.
        /// </summary>
        [DllImport("__Internal")]
        protected static extern string UP_MCSession_alloc_initWithPeer_(string className, string myPeerID);
	}
}
