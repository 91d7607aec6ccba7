/*
 * Root of the Foundation wrappers. A subclass constructor passes _newHelper here and then makes its
 * native object itself, mostly through UP_NSObject_alloc_init with its native class name.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.Foundation {
	public class NSObject : _IosBaseClass {
		// for the wrappers that only native code makes; _ObjectCache gives them their ids
		protected NSObject() : base(_newHelper) {
		}

		protected NSObject(_NewHelper helper) : base(helper) {
		}

		[DllImport("__Internal")]
		protected static extern string UP_NSObject_alloc_init(string className);
	}
}
