/*
 * Wraps a native picker view and lets callers supply its data source and delegate behavior as
 * plain delegates and events instead of subclasses. Two private wrapper objects, created on first
 * use, hold those handlers. Setting any data source handler installs _dataSource as the native
 * data source, and setting any delegate handler or adding a DidSelectRow subscriber installs
 * _Delegate as the native delegate. Native callbacks then reach the wrapper's overrides, which
 * call the stored handler or fall back to a neutral value. The properties and
 * SelectedRowInComponent query native by Uuid each time.
 */
using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;

// -----------------------------------
// UIPickerView
// -----------------------------------
namespace TELREVIK.iOS.Native.UIKit
{
    /// <url>https://developer.apple.com/library/ios/documentation/UIKit/Reference/UIPickerView_Class/Reference/Reference.html</url>
    public class UIPickerView : UIView
    {

        #region C direct import

        [DllImport("__Internal", EntryPoint="UP_UIPickerView_get_dataSource")]
        protected extern static string UP_UIPickerView_get_dataSource(string objUuid);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerView_set_dataSource")]
        protected extern static void UP_UIPickerView_set_dataSource(string objUuid, string value);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerView_get_delegate")]
        protected extern static string UP_UIPickerView_get_delegate(string objUuid);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerView_set_delegate")]
        protected extern static void UP_UIPickerView_set_delegate(string objUuid, string value);

        [DllImport("__Internal", EntryPoint="UP_UIPickerView_get_numberOfComponents")]
        protected extern static int UP_UIPickerView_get_numberOfComponents(string objUuid);
        
        [DllImport("__Internal", EntryPoint="UP_UIPickerView_selectedRowInComponent_")]
        protected extern static int UP_UIPickerView_selectedRowInComponent_(string objUuid, int component);
            
        #endregion

        #region Handler Syntax Sugar

        /// <summary>
        /// Single data source wrapper shared by both count handlers; it is null until one of them
        /// is set.
        /// </summary>
        UIPickerView._UIPickerViewDataSource _dataSource;
        /// <summary>
        /// Setting stores a single handler, replacing any earlier one rather than combining.
        /// Setting null clears it, so the wrapper then returns 0.
        /// </summary>
        public Func<UIPickerView, int> numberOfComponentsInHandler
        {
            set
            {
                if (_dataSource == null)
                    _dataSource = new UIPickerView._UIPickerViewDataSource();
                // Reads the current native data source back through the object cache and
                // reinstalls the wrapper only when it is a different object, so a data source
                // assigned directly in between is replaced.
                if (dataSource != _dataSource)
                    dataSource = _dataSource;

                _dataSource._NumberOfComponentsInHandler = value;
            }
        }

        public Func<UIPickerView, int, int> numberOfRowsInComponentHandler
        {
            set
            {
                if (_dataSource == null)
                    _dataSource = new UIPickerView._UIPickerViewDataSource();
                if (dataSource != _dataSource)
                    dataSource = _dataSource;

                _dataSource._NumberOfRowsInComponentHandler = value;
            }
        }

        #endregion

        #region Events
        public class DidSelectRowEventArgs : EventArgs
        {
            public readonly int row;
            public readonly int component;
            public DidSelectRowEventArgs(int row, int component)
            {
                this.row = row;
                this.component = component;
            }

        }
        /// <summary>
        /// Delegate wrapper shared by DidSelectRow and all four layout handlers; installing any of
        /// them makes it the native delegate.
        /// </summary>
        UIPickerView._UIPickerViewDelegate _Delegate;
        /// <summary>
        /// Unlike the handler properties, the event combines subscribers. Removing one leaves the
        /// wrapper installed as the native delegate.
        /// </summary>
        public event EventHandler<DidSelectRowEventArgs> DidSelectRow
        {
            add
            {
                if (_Delegate == null)
                    _Delegate = new UIPickerView._UIPickerViewDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._DidSelectRowHandlers += value;
            }
            remove
            {
                if (_Delegate != null)
                    _Delegate._DidSelectRowHandlers -= value;
            }
        }

        /// <summary>
        /// Set-only; with a null handler or none at all, the wrapper answers 0.
        /// </summary>
        public Func<UIPickerView, int, float> rowHeightForComponentHandler
        {
            set
            {
                if (_Delegate == null)
                    _Delegate = new UIPickerView._UIPickerViewDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._RowHeightForComponentHandler = value;
            }
        }

        /// <summary>
        /// The only handler with a getter. It returns null before the wrapper exists; otherwise it
        /// returns whatever is stored, possibly null.
        /// </summary>
        public Func<UIPickerView, int, int, string> titleForRowHandler
        {
            get
            {
                if (_Delegate == null)
                    return null;
                else
                    return _Delegate._TitleForRowHandler;
            }
            set
            {
                if (_Delegate == null)
                    _Delegate = new UIPickerView._UIPickerViewDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._TitleForRowHandler = value;
            }
        }

        /// <summary>
        /// The handler receives the view argument native passes along, and its result is returned
        /// as is; without a handler the wrapper returns null.
        /// </summary>
        public Func<UIPickerView, int, int, UIView, UIView> viewForRowHandler
        {
            set
            {
                if (_Delegate == null)
                    _Delegate = new UIPickerView._UIPickerViewDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._ViewForRowHandler = value;
            }
        }

        public Func<UIPickerView, int, float> widthForComponentHandler
        {
            set
            {
                if (_Delegate == null)
                    _Delegate = new UIPickerView._UIPickerViewDelegate();
                if (Delegate != _Delegate)
                    Delegate = _Delegate;

                _Delegate._WidthForComponentHandler = value;
            }
        }          
        #endregion



        #region Constructors
        /// <summary>
        /// As in the other wrappers, reading this flag forces _CoreInit's static initialization
        /// first.
        /// </summary>
        static UIPickerView()
        {
            if (_CoreInit._initialized)
            {
            }
        }
        public UIPickerView(UnityEngine.Rect frame) : base(_IosBaseClass._newHelper)
        {
            // Same allocation pattern as the other view wrappers: the Unity rect is serialized,
            // and an empty or null id leaves _uuid null.
            string uuid = UP_UIView_alloc_initWithFrame_("UIPickerView", _Serializer._Serialize(frame));
            if (uuid != null && uuid.Length > 0)
            {
                _Init("UIPickerView", uuid);
            }
            else
            {
                _uuid = null;
            }
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// The getter resolves native's data source id through the object cache. The setter sends
        /// the Uuid, or an empty string for null; this also detaches the handlers stored in
        /// _dataSource until another handler set reinstalls it.
        /// </summary>
        public virtual UIPickerViewDataSource dataSource
        {
            get
            {
                string objUuid = UP_UIPickerView_get_dataSource(Uuid);
                return _ObjectCache._Create(typeof(UIPickerViewDataSource), objUuid) as UIPickerViewDataSource;
            }
            set
            {
                UP_UIPickerView_set_dataSource(Uuid, value != null ? value.Uuid : "");
            }
        }
        /// <summary>
        /// Same pattern as dataSource: assigning another delegate here drops the wrapper and its
        /// handlers from the native side until one of them is set again.
        /// </summary>
        public virtual UIPickerViewDelegate Delegate
        {
            get
            {
                string objUuid = UP_UIPickerView_get_delegate(Uuid);
                return _ObjectCache._Create(typeof(UIPickerViewDelegate), objUuid) as UIPickerViewDelegate;
            }
            set
            {
                UP_UIPickerView_set_delegate(Uuid, value != null ? value.Uuid : "");
            }
        }
        /// <summary>
        /// Read from native on each access, not cached.
        /// </summary>
        public virtual int numberOfComponents
        {
            get
            {
                return UP_UIPickerView_get_numberOfComponents(Uuid);
            }
        }
        
        /// <summary>
        /// Asks native for the selected row in the given component; the component index is passed
        /// as given.
        /// </summary>
        public virtual int SelectedRowInComponent(int component)
        {
            return UP_UIPickerView_selectedRowInComponent_(Uuid, component);
        }

        #endregion

        #region Nested Classes
        /// <summary>
        /// Concrete data source whose two required methods defer to the stored handlers, answering
        /// 0 when a handler is missing. For example, with only the rows handler set, the picker is
        /// told it has 0 components.
        /// </summary>
        internal class _UIPickerViewDataSource : UIPickerViewDataSource
        {
            internal Func<UIPickerView, int> _NumberOfComponentsInHandler;
            internal Func<UIPickerView, int, int> _NumberOfRowsInComponentHandler;
    
            public _UIPickerViewDataSource() {}
    
            public override int NumberOfComponentsIn(UIPickerView pickerView)
            {
                if (_NumberOfComponentsInHandler != null)
                    return _NumberOfComponentsInHandler(pickerView);
                else
                    return 0;
            }
    
            public override int NumberOfRowsInComponent(UIPickerView pickerView, int component)
            {
                if (_NumberOfRowsInComponentHandler != null)
                    return _NumberOfRowsInComponentHandler(pickerView, component);
                else
                    return 0;
            }
        }


        /// <summary>
        /// Overrides every delegate method and falls back to 0 for sizes and null for title and
        /// view when no handler is set. DidSelectRow raises the event with the picker view as
        /// sender and the row and component in the args.
        /// </summary>
        internal class _UIPickerViewDelegate : UIPickerViewDelegate
        {
            internal EventHandler<DidSelectRowEventArgs> _DidSelectRowHandlers;
            internal Func<UIPickerView, int, float> _RowHeightForComponentHandler;
            internal Func<UIPickerView, int, int, string> _TitleForRowHandler;
            internal Func<UIPickerView, int, int, UIView, UIView> _ViewForRowHandler;
            internal Func<UIPickerView, int, float> _WidthForComponentHandler;
    
            public _UIPickerViewDelegate() {}
    
            public override void DidSelectRow(UIPickerView pickerView, int row, int component)
            {
                if (_DidSelectRowHandlers != null)
                    _DidSelectRowHandlers(pickerView, new DidSelectRowEventArgs(row, component));
            }
    
            public override float RowHeightForComponent(UIPickerView pickerView, int component)
            {
                if (_RowHeightForComponentHandler != null)
                    return _RowHeightForComponentHandler(pickerView, component);
                else
                    return 0;
            }
    
            public override string TitleForRow(UIPickerView pickerView, int row, int component)
            {
                if (_TitleForRowHandler != null)
                    return _TitleForRowHandler(pickerView, row, component);
                else
                    return null;
            }
    
            public override UIView ViewForRow(UIPickerView pickerView, int row, int component, UIView view)
            {
                if (_ViewForRowHandler != null)
                    return _ViewForRowHandler(pickerView, row, component, view);
                else
                    return null;
            }
    
            public override float WidthForComponent(UIPickerView pickerView, int component)
            {
                if (_WidthForComponentHandler != null)
                    return _WidthForComponentHandler(pickerView, component);
                else
                    return 0;
            }
        }

        #endregion
    }
}
