/*
 * Wraps a native image picker controller addressed by a uuid string, forwarding each property
 * through a statically linked native entry point keyed by Uuid. The two events share one lazily
 * created _UIImagePickerControllerDelegate. The first subscription to either event installs it as
 * the native delegate, and its overrides then raise the subscribed handlers. Every member passes
 * Uuid, which the constructor leaves null when native allocation returns no id.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UIImagePickerController
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/uikit/reference/UIImagePickerController_Class/index.html</url>
    public class UIImagePickerController : UINavigationController
    {

        #region C direct import

        [DllImport("__Internal", EntryPoint="UP_UIImagePickerController_set_cameraDevice")]
        protected extern static void UP_UIImagePickerController_set_cameraDevice(string objUuid, uint value);
        
        [DllImport("__Internal", EntryPoint="UP_UIImagePickerController_get_delegate")]
        protected extern static string UP_UIImagePickerController_get_delegate(string objUuid);
        
        [DllImport("__Internal", EntryPoint="UP_UIImagePickerController_set_delegate")]
        protected extern static void UP_UIImagePickerController_set_delegate(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIImagePickerController_set_sourceType")]
        protected extern static void UP_UIImagePickerController_set_sourceType(string objUuid, uint value);
            
        #endregion
        

        #region Events
        /// <summary>
        /// Carries the media info dictionary from the native finish callback. It is null when the
        /// payload did not deserialize to an object dictionary.
        /// </summary>
        public class DidFinishPickingMediaWithInfoEventArgs : EventArgs
        {
            public readonly Dictionary<object, object> info;
            public DidFinishPickingMediaWithInfoEventArgs(Dictionary<object, object> info)
            {
                this.info = info;
            }

        }
        /// <summary>
        /// Shared by both events. It is null until the first handler is added, and it is kept after
        /// every handler is removed.
        /// </summary>
        UIImagePickerController._UIImagePickerControllerDelegate _Delegate;
        public event EventHandler<DidFinishPickingMediaWithInfoEventArgs> DidFinishPickingMediaWithInfo
        {
            add
            {
                // Points the native delegate at the wrapper only when the Delegate getter, read
                // back through the object cache, returns some other object.
                if (_Delegate == null)
                    _Delegate = new _UIImagePickerControllerDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._DidFinishPickingMediaWithInfoHandlers += value;
            }
            // Removing only detaches the handler; the wrapper stays the native delegate.
            remove
            {
                if (_Delegate != null)
                    _Delegate._DidFinishPickingMediaWithInfoHandlers -= value;
            }
        }

        public event EventHandler<EventArgs> DidCancel
        {
            add
            {
                if (_Delegate == null)
                    _Delegate = new _UIImagePickerControllerDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._DidCancelHandlers += value;
            }
            remove
            {
                if (_Delegate != null)
                    _Delegate._DidCancelHandlers -= value;
            }
        }

        #endregion
        


        #region Constructors
        static UIImagePickerController()
        {
            // Reading this flag forces _CoreInit's static initialization to run first; the branch
            // body is empty.
            if (_CoreInit._initialized)
            {
            }
        }
        public UIImagePickerController() : base(_IosBaseClass._newHelper)
        {
            // Allocates by class name and initializes only when the returned id is non-empty.
            string uuid = UP_NSObject_alloc_init("UIImagePickerController");
            if (uuid != null && uuid.Length > 0)
            {
                _Init("UIImagePickerController", uuid);
            }
            else
            {
                _uuid = null;
            }
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// Write-only, as is sourceType; the enum crosses as its unsigned integer value.
        /// </summary>
        public virtual UIImagePickerControllerCameraDevice cameraDevice
        {
            set
            {
                UP_UIImagePickerController_set_cameraDevice(Uuid, (uint) value);
            }
        }
        /// <summary>
        /// The setter sends the delegate's Uuid, or an empty string for null. Assigning another
        /// delegate here displaces the event wrapper, so its handlers go uncalled until another
        /// event add reinstalls it.
        /// </summary>
        public virtual UIImagePickerControllerDelegate Delegate
        {
            get
            {
                string objUuid = UP_UIImagePickerController_get_delegate(Uuid);
                return _ObjectCache._Create(typeof(UIImagePickerControllerDelegate), objUuid) as UIImagePickerControllerDelegate;
            }
            set
            {
                UP_UIImagePickerController_set_delegate(Uuid, value != null ? value.Uuid : "");
            }
        }

        public virtual UIImagePickerControllerSourceType sourceType
        {
            set
            {
                UP_UIImagePickerController_set_sourceType(Uuid, (uint) value);
            }
        }
        
        /// <summary>
        /// Overrides both optional methods, so the base registration hooks both native callbacks.
        /// Each raises its event with the picker as sender, or does nothing when no handler is
        /// attached.
        /// </summary>
        internal class _UIImagePickerControllerDelegate : UIImagePickerControllerDelegate
        {
            internal EventHandler<DidFinishPickingMediaWithInfoEventArgs> _DidFinishPickingMediaWithInfoHandlers;
            internal EventHandler<EventArgs> _DidCancelHandlers;
    
            public _UIImagePickerControllerDelegate()
            {
            }
    
            public override void DidFinishPickingMediaWithInfo(UIImagePickerController picker, Dictionary<object, object> info)
            {
                if (_DidFinishPickingMediaWithInfoHandlers != null)
                    _DidFinishPickingMediaWithInfoHandlers(picker, new DidFinishPickingMediaWithInfoEventArgs(info));
            }
    
            public override void DidCancel(UIImagePickerController picker)
            {
                if (_DidCancelHandlers != null)
                    _DidCancelHandlers(picker, EventArgs.Empty);
            }
        }
        #endregion
    }
}
