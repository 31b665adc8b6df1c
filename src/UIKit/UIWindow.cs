/*
 * Wraps a native window. rootViewController asks native code for the controller's id on each read
 * and wraps it as a UIViewController.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIWindow : UIView
	{
		//
		// constructor
		//

		static UIWindow()
		{
			if(_CoreInit._initialized) return;
		}

		// Properties

		public virtual UIViewController rootViewController {
			get {
				string objUuid = UP_UIWindow_get_rootViewController(Uuid);
				// UIApplication.deviceRootViewController treats a null result here as no root
				// controller and moves on to the next window.
				return _ObjectCache._Create(typeof(UIViewController), objUuid) as UIViewController;
			}
		}
	}

	public partial class UIWindow
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIWindow_get_rootViewController")]
		protected extern static string UP_UIWindow_get_rootViewController(string objUuid);

		#endregion
	}

}
