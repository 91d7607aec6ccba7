/*
 * A native error, as native code passes it to a callback; managed code holds only its id.
 */
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.Foundation {
	public class NSError : NSObject {
		protected NSError(_NewHelper helper) : base(helper) {
		}
	}
}
