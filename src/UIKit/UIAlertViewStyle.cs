/*
 * Alert view input styles with explicit numbers, so declaration order does not decide their
 * values.
 */
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public enum UIAlertViewStyle
	{
		LoginAndPasswordInput = 3,
		SecureTextInput = 1,
		PlainTextInput = 2,
		Default = 0,
	}

}
