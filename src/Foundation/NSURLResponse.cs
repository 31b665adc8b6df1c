/*
 * Wraps a native URL response and adds only its own type initialization.
 */
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSURLResponse : NSObject
	{
		//
		// constructor
		//

		static NSURLResponse()
		{
			if(_CoreInit._initialized) return;
		}
	}

}
