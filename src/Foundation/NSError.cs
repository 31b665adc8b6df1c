/*
 * Exposes an error's code, domain and localized description by asking native code for each value
 * on every call, keyed by the object's Uuid, with nothing stored on the managed side.
 * UIWebViewDelegate builds these objects from ids the native web view reports, and UIWebView
 * passes them on in DidFailLoadEventArgs.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public partial class NSError : NSObject
	{
		//
		// constructor
		//

		static NSError()
		{
			// Reading _CoreInit._initialized makes the runtime initialize _CoreInit before this
			// class is first used; the return has nothing after it to skip.
			if(_CoreInit._initialized) return;
		}

		//
		// public methods
		//

		public virtual int Code()
		{
			return UP_NSError_code(Uuid);
		}
		public virtual string Domain()
		{
			return UP_NSError_domain(Uuid);
		}
		public virtual string LocalizedDescription()
		{
			return UP_NSError_localizedDescription(Uuid);
		}
	}

	public partial class NSError
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_NSError_code")]
		protected extern static int UP_NSError_code(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_NSError_domain")]
		protected extern static string UP_NSError_domain(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_NSError_localizedDescription")]
		protected extern static string UP_NSError_localizedDescription(string objUuid);

		#endregion
	}

}
