/*
 * Integer enums whose values are cast to int when sent to the native player and cast back when
 * read.
 */
using System;
namespace U3DXT.iOS.Native.MediaPlayer
{	
    [Flags]
    public enum MPMovieControlStyle : int
    {
        None = 0,
		Embedded = 1,
        Fullscreen = 2,
        /// <summary>
        /// Default shares Embedded's value of 1, so the two compare equal.
        /// </summary>
        Default = 1,
    }
    [Flags]
    public enum MPMovieLoadState : int
    {
        Unknown = 0,
		Playable = 1,
        PlaythroughOK = 2,
        Stalled = 4,
    }
    [Flags]
    public enum MPMovieSourceType : int
    {
        Unknown = 0,
		File = 1,
        Streaming = 2,
    }
}
