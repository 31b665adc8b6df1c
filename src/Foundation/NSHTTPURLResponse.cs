/*
 * Wraps a native HTTP URL response and adds only its own type initialization to NSURLResponse.
 */
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSHTTPURLResponse : NSURLResponse
	{
		//
		// constructor
		//

		static NSHTTPURLResponse()
		{
			if(_CoreInit._initialized) return;
		}
	}
}
