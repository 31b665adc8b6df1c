using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// The order gives Up 0 through RightMirrored 7, so reordering members would change the
	/// numbers.
	/// </summary>
	public enum UIImageOrientation {
	    Up,            // default orientation
	    Down,          // 180 deg rotation
	    Left,          // 90 deg CCW
	    Right,         // 90 deg CW
	    UpMirrored,    // as above but image mirrored along other axis. horizontal flip
	    DownMirrored,  // horizontal flip
	    LeftMirrored,  // vertical flip
	    RightMirrored  // vertical flip
	}
}
