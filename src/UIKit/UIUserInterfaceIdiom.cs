/*
 * Interface idioms numbered Phone 0 and Pad 1, the values UIDevice.userInterfaceIdiom casts native
 * ints to.
 */
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public enum UIUserInterfaceIdiom {
	    Phone,
	    Pad
	}

}
