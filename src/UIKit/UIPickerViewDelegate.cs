/*
 * Bridges the native picker-view delegate calls to five overridable C# methods. Constructing it
 * allocates a native proxy of class UP_UIPickerViewDelegate. _InitImplementedMethods then finds
 * which virtual methods a subclass overrides and assigns each to a write-only handler property.
 * Each setter registers a static callback with _CallbackCache and hands the new id to native code,
 * and the overridden selectors are sent as the proxy's optionals. When native code calls back,
 * _CallbackCache._Call passes the stored delegate and a JSON-decoded argument dictionary to the
 * matching static callback. That callback rebuilds wrappers and ints, then either queues the call
 * to the main thread or returns its serialized result.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UIPickerViewDelegate
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIPickerViewDelegate_Protocol/Reference/Reference.html</url>
    public class UIPickerViewDelegate : _IosBaseDelegate
    {
    
        #region C direct import

        /// <summary>
        /// Each setter import takes the proxy's uuid and either a callback id from _CallbackCache
        /// or an empty string when the handler is set to null.
        /// </summary>
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDelegate_set__pickerView_didSelectRow_inComponent__handler")]
        protected extern static void UP_UIPickerViewDelegate_set__pickerView_didSelectRow_inComponent__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDelegate_set__pickerView_rowHeightForComponent__handler")]
        protected extern static void UP_UIPickerViewDelegate_set__pickerView_rowHeightForComponent__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDelegate_set__pickerView_titleForRow_forComponent__handler")]
        protected extern static void UP_UIPickerViewDelegate_set__pickerView_titleForRow_forComponent__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDelegate_set__pickerView_viewForRow_forComponent_reusingView__handler")]
        protected extern static void UP_UIPickerViewDelegate_set__pickerView_viewForRow_forComponent_reusingView__handler(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerViewDelegate_set__pickerView_widthForComponent__handler")]
        protected extern static void UP_UIPickerViewDelegate_set__pickerView_widthForComponent__handler(string objUuid, string value);
            
        #endregion
    
    
        #region Constructors
        /// <summary>
        /// Reading _CoreInit._initialized runs _CoreInit's static initializer, which hands native
        /// code its callback entry before this class makes a native call; the empty body is all
        /// that is needed.
        /// </summary>
        static UIPickerViewDelegate()
        {
            if (_CoreInit._initialized)
            {
            }
        }
        /// <summary>
        /// The base constructor allocates and registers the native proxy and then calls the
        /// _InitImplementedMethods override, so every handler is registered before this body runs.
        /// </summary>
        public UIPickerViewDelegate() : base(_IosBaseClass._newHelper, "UP_UIPickerViewDelegate")
        {
        }

        #endregion

        #region Handler Syntax Sugar

        /// <summary>
        /// Holds the delegate built from the overriding method; the handler property below is set
        /// from it.
        /// </summary>
        Action<UIPickerView, int, int> _pickerView_didSelectRow_inComponent__handler_ref; // it's assigned, we need reference to keep it from being GC
        /// <summary>
        /// Setting the property adds a new _CallbackCache entry holding the static callback, the
        /// delegate and this object as owner, then passes the entry's fresh Guid id to native code.
        /// Setting null sends an empty string and adds no entry.
        /// </summary>
        Action<UIPickerView, int, int> _pickerView_didSelectRow_inComponent__handler
        {
            set
            {
                UP_UIPickerViewDelegate_set__pickerView_didSelectRow_inComponent__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_didSelectRow_inComponent__handler_value_callback, value, this) : "");
            }
        }

        Func<UIPickerView, int, float> _pickerView_rowHeightForComponent__handler_ref; // it's assigned, we need reference to keep it from being GC
        Func<UIPickerView, int, float> _pickerView_rowHeightForComponent__handler
        {
            set
            {
                UP_UIPickerViewDelegate_set__pickerView_rowHeightForComponent__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_rowHeightForComponent__handler_value_callback, value, this) : "");
            }
        }

        /// <summary>
        /// Same pattern for titles; native code gets the title back as JSON text.
        /// </summary>
        Func<UIPickerView, int, int, string> _pickerView_titleForRow_forComponent__handler_ref; // it's assigned, we need reference to keep it from being GC
        Func<UIPickerView, int, int, string> _pickerView_titleForRow_forComponent__handler
        {
            set
            {
                UP_UIPickerViewDelegate_set__pickerView_titleForRow_forComponent__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_titleForRow_forComponent__handler_value_callback, value, this) : "");
            }
        }

        /// <summary>
        /// Same pattern for row views; the reused view passes through as a wrapper.
        /// </summary>
        Func<UIPickerView, int, int, UIView, UIView> _pickerView_viewForRow_forComponent_reusingView__handler_ref; // it's assigned, we need reference to keep it from being GC
        Func<UIPickerView, int, int, UIView, UIView> _pickerView_viewForRow_forComponent_reusingView__handler
        {
            set
            {
                UP_UIPickerViewDelegate_set__pickerView_viewForRow_forComponent_reusingView__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_viewForRow_forComponent_reusingView__handler_value_callback, value, this) : "");
            }
        }

        Func<UIPickerView, int, float> _pickerView_widthForComponent__handler_ref; // it's assigned, we need reference to keep it from being GC
        Func<UIPickerView, int, float> _pickerView_widthForComponent__handler
        {
            set
            {
                UP_UIPickerViewDelegate_set__pickerView_widthForComponent__handler(Uuid, value != null ? _CallbackCache._Add(_set__pickerView_widthForComponent__handler_value_callback, value, this) : "");
            }
        }

        #endregion

        #region OverrideImplementedMethods
        /// <summary>
        /// Registers native callbacks only for methods a subclass overrides.
        /// </summary>
        protected override void _InitImplementedMethods()
        {
            base._InitImplementedMethods();

            // only set callbacks for methods that are actually overridden
            Type baseType = typeof(UIPickerViewDelegate);
            // Collects the Objective-C selectors of the overridden methods, which are sent to the
            // proxy at the end.
            List<string> optionalMethodNames = new List<string>();
    
            // A delegate made from a virtual method binds to the most-derived override, so its
            // DeclaringType is UIPickerViewDelegate only when no subclass overrides it. For
            // example, a subclass overriding only TitleForRow passes just the third check.
            if (new Action<UIPickerView, int, int>(DidSelectRow).Method.DeclaringType != baseType)
            {
                // The _ref field is set first and then copied into the property, whose setter
                // registers the override with native code.
                _pickerView_didSelectRow_inComponent__handler_ref = DidSelectRow;
                _pickerView_didSelectRow_inComponent__handler = _pickerView_didSelectRow_inComponent__handler_ref;
                optionalMethodNames.Add("pickerView:didSelectRow:inComponent:");
            }
            if (new Func<UIPickerView, int, float>(RowHeightForComponent).Method.DeclaringType != baseType)
            {
                _pickerView_rowHeightForComponent__handler_ref = RowHeightForComponent;
                _pickerView_rowHeightForComponent__handler = _pickerView_rowHeightForComponent__handler_ref;
                optionalMethodNames.Add("pickerView:rowHeightForComponent:");
            }
            if (new Func<UIPickerView, int, int, string>(TitleForRow).Method.DeclaringType != baseType)
            {
                _pickerView_titleForRow_forComponent__handler_ref = TitleForRow;
                _pickerView_titleForRow_forComponent__handler = _pickerView_titleForRow_forComponent__handler_ref;
                optionalMethodNames.Add("pickerView:titleForRow:forComponent:");
            }
            if (new Func<UIPickerView, int, int, UIView, UIView>(ViewForRow).Method.DeclaringType != baseType)
            {
                _pickerView_viewForRow_forComponent_reusingView__handler_ref = ViewForRow;
                _pickerView_viewForRow_forComponent_reusingView__handler = _pickerView_viewForRow_forComponent_reusingView__handler_ref;
                optionalMethodNames.Add("pickerView:viewForRow:forComponent:reusingView:");
            }
            if (new Func<UIPickerView, int, float>(WidthForComponent).Method.DeclaringType != baseType)
            {
                _pickerView_widthForComponent__handler_ref = WidthForComponent;
                _pickerView_widthForComponent__handler = _pickerView_widthForComponent__handler_ref;
                optionalMethodNames.Add("pickerView:widthForComponent:");
            }
            // With no overrides, the proxy gets no optionals call at all. For the TitleForRow-only
            // subclass, the list goes through plain JsonConvert and becomes
            // ["pickerView:titleForRow:forComponent:"].
            if (optionalMethodNames.Count > 0)
                UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(optionalMethodNames));

        }
        #endregion
        
        #region Optional Methods
        /// <summary>
        /// These defaults are never registered, because a method that is not overridden fails its
        /// DeclaringType check; native code therefore never sees their return values.
        /// </summary>
        public virtual void DidSelectRow(UIPickerView pickerView, int row, int component)
        {
    
        }
        public virtual float RowHeightForComponent(UIPickerView pickerView, int component)
        {
            return 0;
        }
        public virtual string TitleForRow(UIPickerView pickerView, int row, int component)
        {
            return null;
        }
        public virtual UIView ViewForRow(UIPickerView pickerView, int row, int component, UIView view)
        {
            return null;
        }
        public virtual float WidthForComponent(UIPickerView pickerView, int component)
        {
            return 0;
        }

        #endregion

        #region Optional Callbacks

        /// <summary>
        /// Queued to the main thread; native code expects no result.
        /// </summary>
        static object _set__pickerView_didSelectRow_inComponent__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            // The lambda captures args and the delegate, so the wrapper lookup and int conversions
            // happen when it runs. That is at once when there is no main context or the caller is
            // already on the main thread.
            CoreXT.RunOnMainThread(
                () =>
                {
                    var _callback = _callbackGeneric as Action<UIPickerView, int, int>;
                    // The picker view arrives as a uuid string. _ObjectCache returns its
                    // registered wrapper, or a new one made without allocating natively, and null
                    // for a null or empty uuid. A missing key throws KeyNotFoundException.
                    var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
                    // JSON whole numbers come out of the argument dictionary as boxed longs, so a
                    // plain (int) unboxing cast would fail. Convert.ChangeType turns 3L into 3 and
                    // throws OverflowException for a value beyond the int range.
                    var row = (int)Convert.ChangeType(args["row"], typeof(int));
                    var component = (int)Convert.ChangeType(args["component"], typeof(int));
                    _callback(pickerView, row, component);
                });
            // _CallbackCache._Call turns this null into a null string, so native code gets no
            // result.
            return null;
        }

        /// <summary>
        /// The sizes, titles and views run synchronously: native code needs them as serialized
        /// return values.
        /// </summary>
        static object _set__pickerView_rowHeightForComponent__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            // The cast matches the delegate type that the row-height setter registered; for any
            // other delegate type it would give null.
            var _callback = _callbackGeneric as Func<UIPickerView, int, float>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            var component = (int)Convert.ChangeType(args["component"], typeof(int));
            // The float goes back as JSON text: a height of 44 serializes as 44.0, and
            // _CallbackCache._Call returns that string to native code.
            return _Serializer._Serialize(_callback(pickerView, component));
        }

        static object _set__pickerView_titleForRow_forComponent__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            var _callback = _callbackGeneric as Func<UIPickerView, int, int, string>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            var row = (int)Convert.ChangeType(args["row"], typeof(int));
            var component = (int)Convert.ChangeType(args["component"], typeof(int));
            // A title of Row 1 goes back as the quoted JSON string "Row 1"; a null title goes back
            // as the text null.
            return _Serializer._Serialize(_callback(pickerView, row, component));
        }

        static object _set__pickerView_viewForRow_forComponent_reusingView__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            var _callback = _callbackGeneric as Func<UIPickerView, int, int, UIView, UIView>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            var row = (int)Convert.ChangeType(args["row"], typeof(int));
            var component = (int)Convert.ChangeType(args["component"], typeof(int));
            // The view offered for reuse may be null.
            var view = _ObjectCache._Create(typeof(UIView), args["view"] as string) as UIView;
            // A returned UIView serializes as {"class":…,"uuid":…} from its wrapper's class name
            // and uuid, so native code can find the view; a null view serializes as null.
            return _Serializer._Serialize(_callback(pickerView, row, component, view));
        }

        static object _set__pickerView_widthForComponent__handler_value_callback(Delegate _callbackGeneric, Dictionary<string, object> args)
        {
            var _callback = _callbackGeneric as Func<UIPickerView, int, float>;
            var pickerView = _ObjectCache._Create(typeof(UIPickerView), args["pickerView"] as string) as UIPickerView;
            var component = (int)Convert.ChangeType(args["component"], typeof(int));
            // Same conversion as the row height: the width float goes back as JSON text.
            return _Serializer._Serialize(_callback(pickerView, component));
        }


        #endregion
    }
}
