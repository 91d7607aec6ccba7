/*
 * Base of the managed delegates. The constructor has native code make the delegate object of the
 * given native class and then calls _InitImplementedMethods, where each delegate class registers a
 * handler for every callback it implements and names its implemented optional methods to native
 * code through UP_ProtocolBase_add_optionals.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Foundation;


namespace U3DXT.iOS.Native.Internals {
	public abstract class _IosBaseDelegate : NSObject {
		protected _IosBaseDelegate(_NewHelper helper, string className) : base(helper) {
			string newBorn = UP_NSObject_alloc_init(className);
			if (newBorn != null && newBorn.Length > 0) {
				_Init(className, newBorn);
				_InitImplementedMethods();
			} else {
				_uuid = null;
			}
		}

		protected virtual void _InitImplementedMethods() {
		}

		[DllImport("__Internal")]
		protected internal static extern void UP_ProtocolBase_add_optionals(string objUuid, string optionals);
	}
}
