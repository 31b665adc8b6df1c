/*
 * Wraps a native control as a UIView subclass with its own type initialization.
 */
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIControl : UIView
	{
		//
		// constructor
		//

		static UIControl()
		{
			if(_CoreInit._initialized) return;
		}
	}

}
