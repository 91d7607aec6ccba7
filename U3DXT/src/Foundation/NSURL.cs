/*
 * A native URL. One made from a string hands native code the string and keeps the id it returns;
 * the ones native code passes in (a received resource's location) come through _ObjectCache.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Internals;


namespace U3DXT.iOS.Native.Foundation {
	public class NSURL : NSObject {
		public NSURL(string URLString) : base(_newHelper) {
			string newBorn = UP_NSURL_alloc_initWithString_("NSURL", URLString);
			if (newBorn != null && newBorn.Length > 0) {
				_Init("NSURL", newBorn);
			} else {
				// native code makes no URL of a malformed string
				_uuid = null;
			}
		}

		public virtual string absoluteString {
			get {
				return UP_NSURL_get_absoluteString(Uuid);
			}
		}

		[DllImport("__Internal")]
		protected static extern string UP_NSURL_alloc_initWithString_(string className, string URLString);
		[DllImport("__Internal")]
		protected static extern string UP_NSURL_get_absoluteString(string objUuid);
	}
}
