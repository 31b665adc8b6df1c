/*
 * Abstract base for picker data sources, whose two counting methods native requires.
 * Initialization always registers both methods with the callback cache. When native asks for a
 * count, the matching static callback rebuilds the picker view from its id, calls the C# method
 * synchronously and returns the serialized integer.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UIPickerViewDataSource
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIPickerViewDataSource_Protocol/Reference/Reference.html</url>
    public abstract class UIPickerViewDataSource : _IosBaseDelegate
    {
    
        #region C direct import

        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDataSource_set__numberOfComponentsInPickerView__handler")]
        protected extern static void UP_UIPickerViewDataSource_set__numberOfComponentsInPickerView__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDataSource_set__pickerView_numberOfRowsInComponent__handler")]
        protected extern static void UP_UIPickerViewDataSource_set__pickerView_numberOfRowsInComponent__handler(string objUuid, string value);

        #endregion

        #region Handler Syntax Sugar

        Func<UIPickerView, int> _numberOfComponentsInPickerView__handler_ref; // it's assigned, we need reference to keep it from being GC
        /// <summary>
        /// Setting registers the static callback, the given delegate and this owner in the callback
        /// cache and sends the string it returns to native; null sends an empty string.
        /// </summary>
        Func<UIPickerView, int> _numberOfComponentsInPickerView__handler
        {
            set
            {
                UP_UIPickerViewDataSource_set__numberOfComponentsInPickerView__handler(Uuid, value != null ? _CallbackCache._Add(_set__numberOfComponentsInPickerView__handler_value_callback, value, this) : "");
            }
        }

        Func<UIPickerView, int, int> _pickerView_numberOfRowsInComponent__handler_ref; // it's assigned, we need reference to keep it from being GC
        Func<UIPickerView, int, int> _pickerView_numberOfRowsInComponent__handler
        {
            set
            {
                UP_UIPickerViewDataSource_set__pickerView_numberOfRowsInComponent__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_numberOfRowsInComponent__handler_value_callback, value, this) : "");
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Reading the flag forces _CoreInit's static initialization before this type is used.
        /// </summary>
        static UIPickerViewDataSource()
        {
            if (_CoreInit._initialized)
            {
            }
        }
        public UIPickerViewDataSource() : base(_IosBaseClass._newHelper, "UP_UIPickerViewDataSource")
        {
        }

        #endregion

        #region OverrideImplementedMethods
        /// <summary>
        /// Unlike optional protocol methods, no override check is made and no selector list is
        /// sent; subclasses must implement both abstract methods.
        /// </summary>
        protected override void _InitImplementedMethods()
        {
            base._InitImplementedMethods();
            
            // set all callbacks regardless, it is a required class
            _numberOfComponentsInPickerView__handler_ref = NumberOfComponentsIn;
            // The property is set from the field, so the registered delegate is the one the field
            // keeps reachable.
            _numberOfComponentsInPickerView__handler = _numberOfComponentsInPickerView__handler_ref;
            _pickerView_numberOfRowsInComponent__handler_ref = NumberOfRowsInComponent;
            _pickerView_numberOfRowsInComponent__handler = _pickerView_numberOfRowsInComponent__handler_ref;
        }
        #endregion
        
        #region Required Methods
        public abstract int NumberOfComponentsIn(UIPickerView pickerView);

        public abstract int NumberOfRowsInComponent(UIPickerView pickerView, int component);

        #endregion

        #region Required Callbacks

        /// <summary>
        /// Runs the handler directly rather than on the main thread, because its count is the
        /// return value. For example, a handler returning 3 gives the serialized form of 3 back to
        /// native.
        /// </summary>
        static object _set__numberOfComponentsInPickerView__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            var _callback = _callbackGeneric as Func<UIPickerView, int>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            return _Serializer._Serialize(_callback(pickerView));
        }



        static object _set__pickerView_numberOfRowsInComponent__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            var _callback = _callbackGeneric as Func<UIPickerView, int, int>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            // Convert.ChangeType accepts whatever numeric type deserialization produced, so a
            // boxed long 2 becomes int 2; a value outside the int range throws OverflowException.
            var component = (int)Convert.ChangeType(args["component"], typeof(int));
            return _Serializer._Serialize(_callback(pickerView, component));
        }


        #endregion
    }
}
