/*
 * Base for image picker delegates that bridges native protocol callbacks to overridable C#
 * methods. During _InitImplementedMethods it detects which optional methods a subclass overrides
 * and registers each one with the callback cache. It hands each resulting key to native, then
 * tells native which selectors it implements. When native later fires a selector, the matching
 * static callback resolves the picker from its id, decodes the arguments and schedules the C#
 * method on the main thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UIImagePickerControllerDelegate
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIImagePickerControllerDelegate_Protocol/Reference/Reference.html</url>
    public class UIImagePickerControllerDelegate : _IosBaseDelegate
    {
    
        #region C direct import

        [DllImport("__Internal", EntryPoint="UP_UIImagePickerControllerDelegate_set__imagePickerController_didFinishPickingMediaWithInfo__handler")]
        protected extern static void UP_UIImagePickerControllerDelegate_set__imagePickerController_didFinishPickingMediaWithInfo__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIImagePickerControllerDelegate_set__imagePickerControllerDidCancel__handler")]
        protected extern static void UP_UIImagePickerControllerDelegate_set__imagePickerControllerDidCancel__handler(string objUuid, string value);
            
        #endregion
    
    
        #region Constructors
        static UIImagePickerControllerDelegate()
        {
            if (_CoreInit._initialized)
            {
            }
        }
        public UIImagePickerControllerDelegate() : base(_IosBaseClass._newHelper, "UP_UIImagePickerControllerDelegate")
        {
        }

        #endregion

        #region Handler Syntax Sugar

        Action<UIImagePickerController, Dictionary<object, object>> _imagePickerController_didFinishPickingMediaWithInfo__handler_ref; // it's assigned, we need reference to keep it from being GC
        /// <summary>
        /// Setting registers the static callback, the given delegate and this owner in the callback
        /// cache and sends the string it returns to native; null sends an empty string instead.
        /// </summary>
        Action<UIImagePickerController, Dictionary<object, object>> _imagePickerController_didFinishPickingMediaWithInfo__handler
        {
            set
            {
                UP_UIImagePickerControllerDelegate_set__imagePickerController_didFinishPickingMediaWithInfo__handler(Uuid, value != null ? _CallbackCache._Add(_set__imagePickerController_didFinishPickingMediaWithInfo__handler_value_callback, value, this) : "");
            }
        }

        Action<UIImagePickerController> _imagePickerControllerDidCancel__handler_ref; // it's assigned, we need reference to keep it from being GC
        /// <summary>
        /// Same registration path as the finish handler, for the cancel selector.
        /// </summary>
        Action<UIImagePickerController> _imagePickerControllerDidCancel__handler
        {
            set
            {
                UP_UIImagePickerControllerDelegate_set__imagePickerControllerDidCancel__handler(Uuid, value != null ? _CallbackCache._Add(_set__imagePickerControllerDidCancel__handler_value_callback, value, this) : "");
            }
        }

        #endregion

        #region OverrideImplementedMethods
        protected override void _InitImplementedMethods()
        {
            base._InitImplementedMethods();

            // only set callbacks for methods that are actually overridden
            Type baseType = typeof(UIImagePickerControllerDelegate);
            List<string> optionalMethodNames = new List<string>();
    
            // Binding a delegate to this virtual method resolves to the most derived override, so
            // its DeclaringType differs from the base class only when some subclass overrides it.
            // For example, a subclass overriding only DidCancel registers just the cancel handler
            // and sends a one-element list with that selector.
            if (new Action<UIImagePickerController, Dictionary<object, object>>(DidFinishPickingMediaWithInfo).Method.DeclaringType != baseType)
            {
                // The field is assigned first and the property is set from it, so the registered
                // delegate is the same object the field keeps alive.
                _imagePickerController_didFinishPickingMediaWithInfo__handler_ref = DidFinishPickingMediaWithInfo;
                _imagePickerController_didFinishPickingMediaWithInfo__handler = _imagePickerController_didFinishPickingMediaWithInfo__handler_ref;
                optionalMethodNames.Add("imagePickerController:didFinishPickingMediaWithInfo:");
            }
            if (new Action<UIImagePickerController>(DidCancel).Method.DeclaringType != baseType)
            {
                _imagePickerControllerDidCancel__handler_ref = DidCancel;
                _imagePickerControllerDidCancel__handler = _imagePickerControllerDidCancel__handler_ref;
                optionalMethodNames.Add("imagePickerControllerDidCancel:");
            }
            // The selector list is sent only when at least one method was overridden; a subclass
            // overriding neither registers no callbacks here.
            if (optionalMethodNames.Count > 0)
                UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(optionalMethodNames));

        }
        #endregion
        
        #region Optional Methods
        /// <summary>
        /// Empty default bodies; overriding either one is what makes _InitImplementedMethods
        /// register it.
        /// </summary>
        public virtual void DidFinishPickingMediaWithInfo(UIImagePickerController picker, Dictionary<object, object> info)
        {
    
        }
        public virtual void DidCancel(UIImagePickerController picker)
        {
    
        }

        #endregion

        #region Optional Callbacks

        /// <summary>
        /// Returns null at once, because the handler runs later on the main thread, so native gets
        /// no result from it. The picker id is resolved through the object cache and info is
        /// deserialized; info becomes null if it does not deserialize to an object dictionary.
        /// </summary>
        static object _set__imagePickerController_didFinishPickingMediaWithInfo__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            CoreXT.RunOnMainThread(
                () =>
                {
                    var _callback = _callbackGeneric as Action<UIImagePickerController, Dictionary<object, object>>;
                    var picker = _ObjectCache._Create(typeof(UIImagePickerController), args["picker"] as string) as UIImagePickerController;
                    var info = _Serializer._Deserialize(args["info"]) as Dictionary<object, object>;
                    _callback(picker, info);
                });
            return null;
        }



        /// <summary>
        /// Same deferred main-thread dispatch as the finish callback, with only the picker
        /// argument.
        /// </summary>
        static object _set__imagePickerControllerDidCancel__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            CoreXT.RunOnMainThread(
                () =>
                {
                    var _callback = _callbackGeneric as Action<UIImagePickerController>;
                    var picker = _ObjectCache._Create(typeof(UIImagePickerController), args["picker"] as string) as UIImagePickerController;
                    _callback(picker);
                });
            return null;
        }


        #endregion
    }
}
