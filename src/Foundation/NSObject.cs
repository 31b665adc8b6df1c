/*
 * The common wrapper base; its static constructor reads _CoreInit so the library starts before
 * native calls.
 */
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSObject : _IosBaseClass
	{
		//
		// constructor
		//

		static NSObject()
		{
			if(_CoreInit._initialized) return;
		}

		public NSObject()
		{
		}

		public NSObject(_NewHelper helper) : base(helper)
		{
		}
	}

}
