using System;
using System.Collections.Generic;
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

		/// <summary>
		/// The result's type depends on the deserialized native object and can be any type, or
		/// null.
		/// </summary>
		public virtual object Object()
		{
			return _Serializer._Deserialize( UP_NSNotification_object(Uuid) );
		}

		public virtual Dictionary<object, object> UserInfo()
		{
			// Returns null if the deserialized value is not a Dictionary<object, object>.
			return _Serializer._Deserialize(UP_NSNotification_userInfo(Uuid)) as Dictionary<object, object>;
		}
	}

}
