/*
 * Wraps a native peer identity created from a display name. Managed code holds only the id string
 * returned by native code and passes it wherever a peer is needed, for example when creating a
 * session. Touching _MultipeerInit._initialized in the static constructor makes multipeer native
 * setup run before first use.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.Foundation;
using U3DXT.Core;


namespace U3DXT.iOS.Native.MultipeerConnectivity {
	public class MCPeerID : NSObject {

	/*================================================================================*\
	MCPeerID static init
	\*================================================================================*/
		static MCPeerID() {
			// used to execute this block when the class is first accessed
			if (_MultipeerInit._initialized) {
			}
		}


	/*================================================================================*\
	MCPeerID class instantiation
	\*================================================================================*/
		public MCPeerID(string myDisplayName) : base(_newHelper) {
			// perform the interop call
			string newBorn = UP_MCPeerID_alloc_initWithDisplayName_("MCPeerID", myDisplayName);
			// assign the uuid that came back from the interop call and finish up (or stop if conditions aren't right)
			if (newBorn != null && newBorn.Length > 0) {
				// Adopt the id only if native code returned a non-empty one.
				_Init("MCPeerID", newBorn);
			} else {
				// No native peer came back, so the wrapper is left with no id.
				_uuid = null;
			}
		}


	/*================================================================================*\
	MCPeerID interop
	\*================================================================================*/
        [DllImport("__Internal")]
        protected static extern string UP_MCPeerID_alloc_initWithDisplayName_(string className, string myDisplayName);
	}
}
