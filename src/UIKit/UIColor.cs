/*
 * Wraps native colors. WhiteColor asks native code for the white color's id on each call and wraps
 * it through _ObjectCache as a UIColor.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIColor : TELREVIK.iOS.Native.Foundation.NSObject
	{
		//
		// constructor
		//

		static UIColor()
		{
			if(_CoreInit._initialized) return;
		}

		public static UIColor WhiteColor()
		{
			string objUuid = UP_UIColor_whiteColor();
			return _ObjectCache._Create(typeof(UIColor), objUuid) as UIColor;
		}
	}

	public partial class UIColor
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIColor_whiteColor")]
		protected extern static string UP_UIColor_whiteColor();

		#endregion
	}

}
