/*
 * A native block of bytes, as native code passes it to a callback; managed code holds only its id.
 */
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.Foundation {
	public class NSData : NSObject {
		protected NSData(_NewHelper helper) : base(helper) {
		}
	}
}
