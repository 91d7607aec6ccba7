/*
 * Base of the view controller wrappers; like every wrapper it holds only its native object's id.
 */
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.UIKit {
	public class UIViewController : NSObject {
		protected UIViewController(_NewHelper helper) : base(helper) {
		}
	}
}
