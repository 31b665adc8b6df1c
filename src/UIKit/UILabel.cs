/*
 * Wraps a native label view. The constructor creates it from a Unity rectangle, and the two
 * write-only properties forward text and alignment to native by Uuid.
 */
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UILabel
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/uikit/reference/UILabel_Class/index.html</url>
    public class UILabel : UIView
    {

        #region C direct import

        [DllImport("__Internal", EntryPoint="UP_UILabel_set_text")]
        protected extern static void UP_UILabel_set_text(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UILabel_set_textAlignment")]
        protected extern static void UP_UILabel_set_textAlignment(string objUuid, int value);
            
        #endregion
        

        #region Events

        #endregion
        


        #region Constructors
        static UILabel()
        {
            // Reading this flag forces _CoreInit's static initialization to run first.
            if (_CoreInit._initialized)
            {
            }
        }
        public UILabel(UnityEngine.Rect frame) : base(_IosBaseClass._newHelper)
        {
            // The frame is serialized before crossing to native; a missing id leaves _uuid null
            // rather than calling _Init.
            string uuid = UP_UIView_alloc_initWithFrame_("UILabel", _Serializer._Serialize(frame));
            if (uuid != null && uuid.Length > 0)
            {
                _Init("UILabel", uuid);
            }
            else
            {
                _uuid = null;
            }
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// Write-only; the string is passed straight through with no null check.
        /// </summary>
        public virtual string text
        {
            set
            {
                UP_UILabel_set_text(Uuid, value);
            }
        }

        /// <summary>
        /// The alignment enum crosses as its signed integer value.
        /// </summary>
        public virtual NSTextAlignment textAlignment
        {
            set
            {
                UP_UILabel_set_textAlignment(Uuid, (int) value);
            }
        }
        #endregion
    }
}
