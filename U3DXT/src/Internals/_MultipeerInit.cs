/*
 * Runs once, on first access to _MultipeerInit. CoreXT._Init always runs, the native multipeer
 * init and the trial check run only on a device, and _initialized is then set true even when not
 * on a device.
 */
using System.Runtime.InteropServices;
using U3DXT.Core;


namespace U3DXT.iOS.Native.Internals {
	internal class _MultipeerInit {
		internal static bool _initialized;

		// used to dynamically init the dll and bindings when the class is first accessed
		static _MultipeerInit() {
			_initialized = false;
			// tell U3DXT.Core that native code was touched
			CoreXT._Init();
			if (CoreXT.IsDevice) {
				// call necessary native code for initialization
				UP_MultipeerXT_init();
				// display trial message if in trial
				CoreXT._CheckTrial();
			}
			_initialized = true;
		}

		[DllImport("__Internal")]
		private static extern bool UP_MultipeerXT_init();
	}
}
