/*
 * Wraps a native URL made from a string. The native side returns a uuid, and the object cache
 * turns it into the existing wrapper or a new one.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSURL : NSObject
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_NSURL_URLWithString_")]
		protected extern static string UP_NSURL_URLWithString_(string URLString);

		#endregion

		//
		// constructor
		//

		static NSURL()
		{
			if(_CoreInit._initialized) return;
		}

		// Class methods

		public static NSURL URLWithString(string URLString)
		{
			string objUuid = UP_NSURL_URLWithString_(URLString);
			// A null or empty uuid gives null here.
			return _ObjectCache._Create(typeof(NSURL), objUuid) as NSURL;
		}
	}

}
