/*
 * Navigation kinds numbered 0 to 5, which UIWebViewDelegate builds from native values with
 * Enum.ToObject.
 */
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public enum UIWebViewNavigationType : uint {
		LinkClicked,
		FormSubmitted,
		BackForward,
		Reload,
		FormResubmitted,
		Other
	}
}
