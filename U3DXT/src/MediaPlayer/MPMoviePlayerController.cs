/*
 * Wraps a native movie player object, which is known only by the Uuid string this class inherits
 * from NSObject. Every setter, the loadState getter, Play, PrepareToPlay and Stop pass that string
 * straight to a matching native function and keep no managed state. The three events store no
 * handlers here; they add and remove them with the default NSNotificationCenter under the matching
 * notification name, paired with this instance. The static constructor makes sure native setup has
 * run before any of these calls.
 */
using System;
using System.Runtime.InteropServices;
using U3DXT.iOS.Native.Foundation;
using U3DXT.iOS.Native.Internals;

namespace U3DXT.iOS.Native.MediaPlayer
{
	public class MPMoviePlayerController : NSObject
	{
		/// <summary>
		/// Add and remove pass identical arguments, so removing a handler needs the same delegate
		/// that was added.
		/// </summary>
		public event System.EventHandler<NSNotificationEventArgs> DidExitFullscreen
		{
			add { NSNotificationCenter.DefaultCenter().AddObserver(MPMoviePlayerDidExitFullscreenNotification, this, value); }
			remove { NSNotificationCenter.DefaultCenter().RemoveObserver(MPMoviePlayerDidExitFullscreenNotification, this, value); }
		}
		public event System.EventHandler<NSNotificationEventArgs> LoadStateDidChange
		{
			add { NSNotificationCenter.DefaultCenter().AddObserver(MPMoviePlayerLoadStateDidChangeNotification, this, value); }
			remove { NSNotificationCenter.DefaultCenter().RemoveObserver(MPMoviePlayerLoadStateDidChangeNotification, this, value); }
		}
		/// <summary>
		/// The reason playback ended comes in the notification's user info under
		/// MPMoviePlayerPlaybackDidFinishReasonUserInfoKey.
		/// </summary>
		public event System.EventHandler<NSNotificationEventArgs> PlaybackDidFinish
		{
			add { NSNotificationCenter.DefaultCenter().AddObserver(MPMoviePlayerPlaybackDidFinishNotification, this, value); }
			remove { NSNotificationCenter.DefaultCenter().RemoveObserver(MPMoviePlayerPlaybackDidFinishNotification, this, value); }
		}
		
		static MPMoviePlayerController() 
		{
			// Reading _MediaPlayerInit._initialized forces that class's static constructor, so
			// native setup runs before this type is used. The if body stays empty because only the
			// read matters.
			if (_MediaPlayerInit._initialized) {}
		}

		/// <summary>
		/// Each constant's value equals its own name. The events subscribe by these strings, so
		/// changing one silently breaks that subscription.
		/// </summary>
		public const string MPMoviePlayerFullscreenAnimationDurationUserInfoKey = "MPMoviePlayerFullscreenAnimationDurationUserInfoKey";
		public const string MPMoviePlayerFullscreenAnimationCurveUserInfoKey = "MPMoviePlayerFullscreenAnimationCurveUserInfoKey";
		public const string MPMoviePlayerPlaybackDidFinishReasonUserInfoKey = "MPMoviePlayerPlaybackDidFinishReasonUserInfoKey";
		
		public const string MPMoviePlayerThumbnailImageKey = "MPMoviePlayerThumbnailImageKey";
		public const string MPMoviePlayerThumbnailTimeKey = "MPMoviePlayerThumbnailTimeKey";
		public const string MPMoviePlayerThumbnailErrorKey = "MPMoviePlayerThumbnailErrorKey";
		
		public const string MPMovieDurationAvailableNotification = "MPMovieDurationAvailableNotification";
		public const string MPMovieMediaTypesAvailableNotification = "MPMovieMediaTypesAvailableNotification";
		public const string MPMovieNaturalSizeAvailableNotification = "MPMovieNaturalSizeAvailableNotification";
		public const string MPMoviePlayerContentPreloadDidFinishNotification = "MPMoviePlayerContentPreloadDidFinishNotification";
		public const string MPMoviePlayerDidEnterFullscreenNotification = "MPMoviePlayerDidEnterFullscreenNotification";
		public const string MPMoviePlayerDidExitFullscreenNotification = "MPMoviePlayerDidExitFullscreenNotification";
		public const string MPMoviePlayerIsAirPlayVideoActiveDidChangeNotification = "MPMoviePlayerIsAirPlayVideoActiveDidChangeNotification";
		public const string MPMoviePlayerLoadStateDidChangeNotification = "MPMoviePlayerLoadStateDidChangeNotification";
		public const string MPMoviePlayerNowPlayingMovieDidChangeNotification = "MPMoviePlayerNowPlayingMovieDidChangeNotification";
		public const string MPMoviePlayerPlaybackDidFinishNotification = "MPMoviePlayerPlaybackDidFinishNotification";
		public const string MPMoviePlayerPlaybackStateDidChangeNotification = "MPMoviePlayerPlaybackStateDidChangeNotification";
		public const string MPMoviePlayerReadyForDisplayDidChangeNotification = "MPMoviePlayerReadyForDisplayDidChangeNotification";
		public const string MPMoviePlayerScalingModeDidChangeNotification = "MPMoviePlayerScalingModeDidChangeNotification";
		public const string MPMoviePlayerThumbnailImageRequestDidFinishNotification = "MPMoviePlayerThumbnailImageRequestDidFinishNotification";
		public const string MPMoviePlayerWillEnterFullscreenNotification = "MPMoviePlayerWillEnterFullscreenNotification";
		public const string MPMoviePlayerWillExitFullscreenNotification = "MPMoviePlayerWillExitFullscreenNotification";
		public const string MPMovieSourceTypeAvailableNotification = "MPMovieSourceTypeAvailableNotification";
		public const string MPMediaPlaybackIsPreparedToPlayDidChangeNotification = "MPMediaPlaybackIsPreparedToPlayDidChangeNotification";
		

		/// <summary>
		/// Every native entry takes the object's Uuid first, so the native side can find the
		/// instance; enums and flags cross as plain int.
		/// </summary>
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_set_contentURL(string objUuid, string value);
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_set_controlStyle(string objUuid, int value);
		[DllImport("__Internal")]
        protected static extern int UP_MPMoviePlayerController_get_loadState(string objUuid);
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_set_movieSourceType(string objUuid, int value);
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_set_shouldAutoplay(string objUuid, bool value);
		
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_play(string objUuid);
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_prepareToPlay(string objUuid);
		[DllImport("__Internal")]
        protected static extern void UP_MPMoviePlayerController_stop(string objUuid);
		
		/// <summary>
		/// contentURL, controlStyle, movieSourceType and shouldAutoplay have setters only, so their
		/// current values can't be read back here; loadState is the only readable property.
		/// </summary>
		public virtual NSURL contentURL
		{
			set 
			{
				// A null URL is sent as an empty string instead of null.
				UP_MPMoviePlayerController_set_contentURL(Uuid, value == null ? "" : value.Uuid);
			}
		}
		public virtual MPMovieControlStyle controlStyle
		{
			set 
			{
				// The enum's int is passed unchanged, so Default and Embedded both send 1.
				UP_MPMoviePlayerController_set_controlStyle(Uuid, (int)value);
			}
		}
		public virtual MPMovieLoadState loadState
		{
			get 
			{
				// The native int is cast back without checks, so combined flags survive. For
				// example, 3 reads as Playable | PlaythroughOK, and 5 reads as Playable | Stalled.
				return (MPMovieLoadState)UP_MPMoviePlayerController_get_loadState(Uuid);
			}
		}
		public virtual MPMovieSourceType movieSourceType
		{
			set 
			{
				UP_MPMoviePlayerController_set_movieSourceType(Uuid, (int)value);
			}
		}
		public virtual bool shouldAutoplay
		{
			set 
			{
				UP_MPMoviePlayerController_set_shouldAutoplay(Uuid, value);
			}
		}
		
		public virtual void Play()
		{
			UP_MPMoviePlayerController_play(Uuid);
		}
		/// <summary>
		/// Like Play and Stop, this only forwards to the native instance and returns nothing, so
		/// progress has to be followed through LoadStateDidChange and loadState.
		/// </summary>
		public virtual void PrepareToPlay()
		{
			UP_MPMoviePlayerController_prepareToPlay(Uuid);
		}
		public virtual void Stop()
		{
			UP_MPMoviePlayerController_stop(Uuid);
		}
		
	}

}
