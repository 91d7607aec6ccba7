/*
 * Does the one-time native setup for the media player bindings. Its static constructor runs when
 * another class first reads _initialized.
 */
using System.Runtime.InteropServices;
using U3DXT.Core;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.Internals
{
	internal class _MediaPlayerInit
    {
		internal static bool _initialized;

		[DllImport("__Internal")]
		private static extern bool UP_MediaPlayerXT_init(); 

		static _MediaPlayerInit()
		{
			_initialized = false;
			CoreXT._Init();
			// Off device only CoreXT._Init runs, but the flag still ends true.
			if (CoreXT.IsDevice)
			{
				UP_MediaPlayerXT_init();
				CoreXT._CheckTrial();
			}
			
			_initialized = true;
		}

    }

}
