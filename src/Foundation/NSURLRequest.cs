/*
 * Wraps a native URL request; its static constructor only starts the library.
 */
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSURLRequest : NSObject
	{
		//
		// constructor
		//

		static NSURLRequest()
		{
			if(_CoreInit._initialized) return;
		}
	}

}
