/*
 * Wraps a native view controller. It has only the helper constructor, so it allocates nothing
 * natively itself.
 */
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIViewController : UIResponder
	{
		//
		// constructor
		//

		static UIViewController()
		{
			if(_CoreInit._initialized) return;
		}

		public UIViewController(_NewHelper helper) : base(helper)
		{
		}
	}

}
