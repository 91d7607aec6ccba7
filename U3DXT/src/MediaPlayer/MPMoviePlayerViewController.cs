/*
 * Creates a native movie player view controller and exposes the player inside it as a managed
 * MPMoviePlayerController. The player is obtained from _ObjectCache using the Uuid the native side
 * returns.
 */
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Internals;
using U3DXT.iOS.Native.UIKit;

namespace U3DXT.iOS.Native.MediaPlayer
{
	public class MPMoviePlayerViewController : UIViewController
	{
		static MPMoviePlayerViewController()
		{
			// The read only triggers _MediaPlayerInit's static constructor.
			if (_MediaPlayerInit._initialized) {}
		}
		
	    /// <summary>
	    /// Initializes a new empty <see cref="MPMoviePlayerViewController" />.
	    /// </summary>
	    public MPMoviePlayerViewController()
			: base(_newHelper)
		{
			string uuid = UP_NSObject_alloc_init("MPMoviePlayerViewController");
			// A null or empty Uuid from native alloc leaves _uuid null and skips _Init, so later
			// native calls get a null Uuid.
			if (uuid != null && uuid.Length > 0)
			{
				_Init("MPMoviePlayerViewController", uuid);
			}
			else
			{
				_uuid = null;
			}
		}
		
		[DllImport("__Internal")]
        protected static extern string UP_MPMoviePlayerViewController_get_moviePlayer(string objUuid);
		
		public virtual MPMoviePlayerController moviePlayer
		{
			get 
			{
				string strObjUuid = UP_MPMoviePlayerViewController_get_moviePlayer(Uuid);
				// The native side is asked for the player on every read.
				return _ObjectCache._Create(typeof(MPMoviePlayerController), strObjUuid) as MPMoviePlayerController;
			}
		}
	}

}
