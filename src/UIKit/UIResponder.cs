/*
 * Wraps a native responder.
 */
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIResponder : NSObject
	{
		//
		// constructor
		//

		static UIResponder()
		{
			if(_CoreInit._initialized) return;
		}

		/// <summary>
		/// Allocates a native object named after the runtime type; the helper constructor allocates
		/// none.
		/// </summary>
		public UIResponder()
		{
		}

		public UIResponder(_NewHelper helper) : base(helper)
		{
		}
	}

}
