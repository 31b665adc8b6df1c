/*
 * Intermediate navigation controller wrapper that allocates no native object of its own; it only
 * forwards the helper to the view controller base.
 */
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UINavigationController
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/uikit/reference/UINavigationController_Class/index.html</url>
    public class UINavigationController : UIViewController
    {

        #region C direct import
            
        #endregion
        

        #region Events

        #endregion
        


        #region Constructors
        static UINavigationController()
        {
            if (_CoreInit._initialized)
            {
            }
        }
        /// <summary>
        /// Subclasses such as the image picker allocate their native object after this constructor
        /// returns.
        /// </summary>
        public UINavigationController(_IosBaseClass._NewHelper helper) : base(helper)
        {
            // intentionally empty... subclasses call this
        }

        #endregion
    }
}
