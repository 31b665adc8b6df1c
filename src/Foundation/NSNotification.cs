/*
 * Wraps a native notification and reads its object and user info from native code, which returns
 * them as serialized strings that _Serializer turns back into managed values. NSNotificationCenter
 * creates these wrappers in its observer callback and passes Object() on as the event sender.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public partial class NSNotification : NSObject
	{
		//
		// constructor
		//

		static NSNotification()
		{
			if(_CoreInit._initialized) return;
		}

		public virtual object Object()
		{
			return _Serializer._Deserialize( UP_NSNotification_object(Uuid) );
		}

		public virtual Dictionary<object, object> UserInfo()
		{
			// The as cast yields null whenever the deserialized value is anything other than a
			// Dictionary<object, object>.
			return _Serializer._Deserialize(UP_NSNotification_userInfo(Uuid)) as Dictionary<object, object>;
		}
	}

	public partial class NSNotification
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_NSNotification_object")]
		protected extern static string UP_NSNotification_object(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_NSNotification_userInfo")]
		protected extern static string UP_NSNotification_userInfo(string objUuid);

		#endregion
	}

}
