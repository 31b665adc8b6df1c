using System;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	// Source: https://developer.apple.com/library/ios/#documentation/uikit/reference/UIImagePickerController_Class/Reference/Reference.html#//apple_ref/doc/uid/TP40007670

	// Camera device
	public enum UIImagePickerControllerCameraDevice : uint {
		/* @constant UIImagePickerControllerCameraDeviceRear The camera device located on the back of the phone (if present). */
		Rear,

		/* @constant UIImagePickerControllerCameraDeviceFront The camera device located on the front of the phone (if present). */
		Front
	}

	// Source type
	[FlagsAttribute]
	public enum UIImagePickerControllerSourceType : uint {
		//
		// Discussion:
		//     User picks an existing photo from shared Photo Library.
		PhotoLibrary,

		//
		// Discussion:
		//     User takes a photo or video from a built-in camera.
		Camera,

		//
		// Discussion:
		//     User picks an existing photo from the Camera Roll album
		//     (only photos; videos are not available from this source type).
		SavedPhotosAlbum
	}
}
