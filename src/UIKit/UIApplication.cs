/*
 * Wraps the native shared application and reads its key window, its window list and URL-open
 * checks through native calls keyed by Uuid. deviceRootViewController builds on these: it fetches
 * the shared application once into _app, then looks for a root view controller first on the key
 * window and then on each window in turn. Every property reads fresh from native code; only _app
 * is kept.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIApplication : UIResponder
	{
		//
		// public extension methods
		//

		public static UIViewController deviceRootViewController {
			get {
				// Filled once and reused, so later reads do not ask for the shared application
				// again.
				if(_app == null)
					_app = SharedApplication();
				UIWindow win =_app.keyWindow;
				UIViewController wvc = null;
				// The key window is tried first; if there is no key window, or it has no root
				// controller, the search goes on through all windows.
				if(win!=null)
				{
					wvc = win.rootViewController;
					if( wvc!=null ) {
						return wvc;
					}
				}

				// Windows are checked in the order native code lists them, and the first one with
				// a root view controller wins; if none has one, the result is null.
				foreach(UIWindow w in _app.windows ) {
					wvc = w.rootViewController;
					if( wvc!=null ) {
						return wvc;
					}
				}
				return null;
			}
		}

		static UIApplication()
		{
			if(_CoreInit._initialized) return;
		}

		public virtual UIWindow keyWindow
		{
			get {
				string objUuid = UP_UIApplication_get_keyWindow(Uuid);
				return _ObjectCache._Create(typeof(UIWindow), objUuid) as UIWindow;
			}
		}

		public virtual object[] windows
		{
			get {
				// The as cast gives null when the deserialized value is not an object array.
				return _Serializer._Deserialize( UP_UIApplication_get_windows(Uuid) ) as object[];
			}
		}

		// Class methods

		public static UIApplication SharedApplication()
		{
			string objUuid = UP_UIApplication_sharedApplication();
			return _ObjectCache._Create(typeof(UIApplication), objUuid) as UIApplication;
		}

		// Instance methods

		public virtual bool CanOpenURL(TELREVIK.iOS.Native.Foundation.NSURL url)
		{
			// A null url is sent as an empty id in place of a Uuid.
			return UP_UIApplication_canOpenURL_(Uuid, (null != url ? url.Uuid : ""));
		}

	}

	public partial class UIApplication
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIApplication_get_keyWindow")]
		protected extern static string UP_UIApplication_get_keyWindow(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIApplication_get_windows")]
		protected extern static string UP_UIApplication_get_windows(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIApplication_sharedApplication")]
		protected extern static string UP_UIApplication_sharedApplication();

		[DllImport("__Internal", EntryPoint="UP_UIApplication_canOpenURL_")]
		protected extern static bool UP_UIApplication_canOpenURL_(string objUuid, string url);

		#endregion

		// The shared application, fetched on first use by deviceRootViewController.
		private static UIApplication _app;
	}

}
