/*
 * Creates native web views and routes their delegate calls to static C# events. Every UIWebView
 * gets the same _UIWebViewDelegate, created on first construction. Its overrides forward load
 * start, finish and failure to the static multicast fields, and ask the single
 * shouldStartLoadHandler whether a load may begin. Because the handlers are static, one
 * subscription hears every web view, and the webView argument tells them apart.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIWebView : UIView
	{
		/// <summary>
		/// Overriding all four methods makes UIWebViewDelegate's implemented-method check register
		/// every one of them with the native delegate.
		/// </summary>
		internal class _UIWebViewDelegate : UIWebViewDelegate
				{	
					public override void DidFailLoad(UIWebView webView, NSError error)
					{
				        if (_DidFailLoadHandlers != null)
				            _DidFailLoadHandlers(webView, new DidFailLoadEventArgs(error));
					}
					public override bool ShouldStartLoad(UIWebView webView, NSURLRequest request, UIWebViewNavigationType navigationType)
					{
				        if (_ShouldStartLoadHandler != null) {
				            return _ShouldStartLoadHandler(webView, request, navigationType);
				        }
				        // With no handler set, every load goes on, as on iOS.
				        return true;
					}
					public override void DidFinishLoad(UIWebView webView)
					{
				        if (_DidFinishLoadHandlers != null) {
				            _DidFinishLoadHandlers(webView, EventArgs.Empty);
				        }
					}
					public override void DidStartLoad(UIWebView webView)
					{
				        if (_DidStartLoadHandlers != null) {
				            _DidStartLoadHandlers(webView, EventArgs.Empty);
				        }
					}
				}
	}

	public partial class UIWebView
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIWebView_set_delegate")]
		protected extern static void UP_UIWebView_set_delegate(string objUuid, string value);

		#endregion

		#region Events
		public class DidFailLoadEventArgs : EventArgs
		{
			public readonly NSError error;
			public DidFailLoadEventArgs(NSError error)
			{
				this.error = error;
			}
		}

		// Read by _UIWebViewDelegate, which every web view shares.
		static EventHandler<DidFailLoadEventArgs> _DidFailLoadHandlers;
		static EventHandler<EventArgs> _DidStartLoadHandlers;
		static EventHandler<EventArgs> _DidFinishLoadHandlers;
		/// <summary>
		/// This is a single function, not a multicast field, so each assignment replaces the
		/// earlier handler.
		/// </summary>
		static Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool> _ShouldStartLoadHandler;

		public static event EventHandler<DidFailLoadEventArgs> DidFailLoad
		{
			// Removing a handler that was never added leaves the field unchanged, as with any
			// delegate removal.
			add { _DidFailLoadHandlers += value; }
			remove { _DidFailLoadHandlers -= value; }
		}

		public static event EventHandler<EventArgs> DidStartLoad
		{
			add { _DidStartLoadHandlers += value; }
			remove { _DidStartLoadHandlers -= value; }
		}

		public static event EventHandler<EventArgs> DidFinishLoad
		{
			add { _DidFinishLoadHandlers += value; }
			remove { _DidFinishLoadHandlers -= value; }
		}

		/// <summary>
		/// Asked before each load; while it is null every load goes on.
		/// </summary>
		public static Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool> shouldStartLoadHandler
		{
			// There is no getter, so callers cannot read or chain the current handler.
			set { _ShouldStartLoadHandler = value; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Created lazily by the first UIWebView constructor and then shared by all web views.
		/// </summary>
		static _UIWebViewDelegate _Delegate;

		static UIWebView()
		{
			if (_CoreInit._initialized)
			{
			}
		}
		/// <summary>
		/// Creates the native web view with the frame and installs the shared delegate on it.
		/// </summary>
		public UIWebView(UnityEngine.Rect frame) : base(_IosBaseClass._newHelper)
		{
			// The native side allocates a UIWebView with the serialized Unity Rect and returns its
			// id.
			string uuid = UP_UIView_alloc_initWithFrame_("UIWebView", _Serializer._Serialize(frame));
			// A null or empty id means no native view was made, and the wrapper is left with no
			// id.
			if (uuid != null && uuid.Length > 0)
			{
				_Init("UIWebView", uuid);
			}
			else
			{
				_uuid = null;
			}
			// The shared delegate is made on first use and then set by id as the native view's
			// delegate, so every later web view gets the same one.
			if (_Delegate == null)
				_Delegate = new _UIWebViewDelegate();
			UP_UIWebView_set_delegate(Uuid, _Delegate.Uuid);
		}
		#endregion
	}

}
