/*
 * What a notification carries to its managed handlers: its name, the object that posted it and its
 * user info.
 */
using System.Collections.Generic;


namespace U3DXT.iOS.Native.Foundation {
	public class NSNotificationEventArgs : System.EventArgs {
		public readonly string name;
		public readonly NSObject obj;
		public readonly Dictionary<object, object> userInfo;
		public NSNotificationEventArgs(string name, NSObject obj, Dictionary<object, object> userInfo) {
			this.name = name;
			this.obj = obj;
			this.userInfo = userInfo;
		}
	}
}
