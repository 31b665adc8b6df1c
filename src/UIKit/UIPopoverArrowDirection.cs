/*
 * Arrow directions as single bits: Up 1, Down 2, Left 4 and Right 8, so Any is 15.
 */
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public enum UIPopoverArrowDirection : uint {
		Up	= 1u << 0,
	    Down	= 1u << 1,
	    Left	= 1u << 2,
	    Right = 1u << 3,
	    Any	= Up | Down | Left | Right,
	    /// <summary>
	    /// All 32 bits are set, so this value also contains every direction bit.
	    /// </summary>
	    Unknown = uint.MaxValue
	}

}
