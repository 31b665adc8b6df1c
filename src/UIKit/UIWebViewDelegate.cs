/*
 * Bridges a managed web view delegate to a native one. When the base class asks for implemented
 * methods, the code finds which of the four virtual methods a subclass overrides. Each override is
 * registered in _CallbackCache through a private handler setter that sends the callback id to
 * native code, and native code is told the matching selector names. Native calls then come back
 * through the static callbacks, which rebuild the web view, request and error wrappers from ids in
 * args and invoke the stored delegate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIWebViewDelegate : _IosBaseDelegate
	{
		//
		// constructor
		//

		static UIWebViewDelegate()
		{
			if(_CoreInit._initialized) return;
		}

		//
		// fields and properties
		//

		private Action<UIWebView, NSError> _webView_didFailLoadWithError__handler {
			set {
				// A null handler sends an empty id instead of registering a callback; otherwise
				// the delegate is added to _CallbackCache together with the static callback that
				// unpacks its arguments.
				UP_UIWebViewDelegate_set__webView_didFailLoadWithError__handler(Uuid, value==null ? "" : _CallbackCache._Add(_set__webView_didFailLoadWithError__handler_value_callback, value, this));
			}
		}
		private Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool> _webView_shouldStartLoadWithRequest_navigationType__handler {
			set {
				UP_UIWebViewDelegate_set__webView_shouldStartLoadWithRequest_navigationType__handler(Uuid, value==null ? "" : _CallbackCache._Add(_set__webView_shouldStartLoadWithRequest_navigationType__handler_value_callback, value, this));
			}
		}
		private Action<UIWebView> _webViewDidFinishLoad__handler {
			set {
				UP_UIWebViewDelegate_set__webViewDidFinishLoad__handler(Uuid, value==null ? "" : _CallbackCache._Add(_set__webViewDidFinishLoad__handler_value_callback, value, this));
			}
		}
		private Action<UIWebView> _webViewDidStartLoad__handler {
			set {
				UP_UIWebViewDelegate_set__webViewDidStartLoad__handler(Uuid, value==null ? "" : _CallbackCache._Add(_set__webViewDidStartLoad__handler_value_callback, value, this));
			}
		}
		//
		// native instance implemented methods
		//

		protected override void _InitImplementedMethods()
		{
			base._InitImplementedMethods();
			Type type=typeof(UIWebViewDelegate);
			List<string> optionals = new List<string>();

			// Binding the virtual method to this instance picks the most-derived override, so a
			// declaring type other than UIWebViewDelegate means a subclass overrode it. For
			// UIWebView's _UIWebViewDelegate all four checks pass, giving four selectors; a
			// subclass that overrides only DidFinishLoad sends just webViewDidFinishLoad:.
			if(new Action<UIWebView, NSError>(DidFailLoad).Method.DeclaringType != type)
			{
				// The same delegate object goes into the _ref field and to the setter, so the
				// reference held is the one that was registered.
				_webView_didFailLoadWithError__handler_ref = DidFailLoad;
				_webView_didFailLoadWithError__handler = _webView_didFailLoadWithError__handler_ref;
				optionals.Add("webView:didFailLoadWithError:");
			}
			if(new Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool>(ShouldStartLoad).Method.DeclaringType != type)
			{
				_webView_shouldStartLoadWithRequest_navigationType__handler_ref = ShouldStartLoad;
				_webView_shouldStartLoadWithRequest_navigationType__handler = _webView_shouldStartLoadWithRequest_navigationType__handler_ref;
				optionals.Add("webView:shouldStartLoadWithRequest:navigationType:");
			}
			if(new Action<UIWebView>(DidFinishLoad).Method.DeclaringType != type)
			{
				_webViewDidFinishLoad__handler_ref = DidFinishLoad;
				_webViewDidFinishLoad__handler = _webViewDidFinishLoad__handler_ref;
				optionals.Add("webViewDidFinishLoad:");
			}
			if(new Action<UIWebView>(DidStartLoad).Method.DeclaringType != type)
			{
				_webViewDidStartLoad__handler_ref = DidStartLoad;
				_webViewDidStartLoad__handler = _webViewDidStartLoad__handler_ref;
				optionals.Add("webViewDidStartLoad:");
			}
			// Only a non-empty list is sent; with no overrides, native code is told of no optional
			// method.
			if(optionals.Count>0) UP_ProtocolBase_add_optionals(Uuid, _Serializer._Serialize(optionals));
		}

		//
		// C# virtual methods
		//

		public virtual void DidFailLoad (UIWebView webView, NSError error)
		{}

		/// <summary>
		/// This returns false, but because the base method itself is never registered, native code
		/// only ever asks a subclass override.
		/// </summary>
		public virtual bool ShouldStartLoad (UIWebView webView, NSURLRequest request, UIWebViewNavigationType navigationType)
		{return false;}
		public virtual void DidFinishLoad (UIWebView webView)
		{}
		public virtual void DidStartLoad (UIWebView webView)
		{}

		//
		// callbacks from handler setters
		//

		private static object _set__webView_didFailLoadWithError__handler_value_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			// The wrappers are built and the handler is called inside the action passed to
			// CoreXT.RunOnMainThread, and the native side always gets null back.
			CoreXT.RunOnMainThread(() => {
			var _callback = _callbackGeneric as Action<UIWebView, NSError>;
			UIWebView webView = _ObjectCache._Create(typeof(UIWebView), args["webView"] as string) as UIWebView;
			NSError error = _ObjectCache._Create(typeof(NSError), args["error"] as string) as NSError;
				_callback(webView, error);
			});
			return null;
		}
		private static object _set__webView_shouldStartLoadWithRequest_navigationType__handler_value_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			// Unlike the other callbacks, this one runs inline, because native code needs the bool
			// answer, which is serialized and returned.
			var _callback = _callbackGeneric as Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool>;
			UIWebView webView = _ObjectCache._Create(typeof(UIWebView), args["webView"] as string) as UIWebView;
			NSURLRequest request = _ObjectCache._Create(typeof(NSURLRequest), args["request"] as string) as NSURLRequest;
			// Enum.ToObject accepts the boxed integral value from args, so for example 0 becomes
			// LinkClicked and 5 becomes Other.
			UIWebViewNavigationType navigationType = (UIWebViewNavigationType) (Enum.ToObject(typeof(UIWebViewNavigationType), args["navigationType"]));
			return _Serializer._Serialize(_callback(webView, request, navigationType));
		}
		private static object _set__webViewDidFinishLoad__handler_value_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			// This follows the same pattern as the failure callback: the work goes through
			// CoreXT.RunOnMainThread and null is returned.
			CoreXT.RunOnMainThread(() => {
			var _callback = _callbackGeneric as Action<UIWebView>;
			UIWebView webView = _ObjectCache._Create(typeof(UIWebView), args["webView"] as string) as UIWebView;
				_callback(webView);
			});
			return null;
		}
		private static object _set__webViewDidStartLoad__handler_value_callback(Delegate _callbackGeneric, Dictionary<string,object> args)
		{
			// The same RunOnMainThread pattern is used here, and null is returned.
			CoreXT.RunOnMainThread(() => {
			var _callback = _callbackGeneric as Action<UIWebView>;
			UIWebView webView = _ObjectCache._Create(typeof(UIWebView), args["webView"] as string) as UIWebView;
				_callback(webView);
			});
			return null;
		}
	}

	public partial class UIWebViewDelegate
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIWebViewDelegate_set__webView_didFailLoadWithError__handler")]
		protected extern static void UP_UIWebViewDelegate_set__webView_didFailLoadWithError__handler(string objUuid, string value);

		[DllImport("__Internal", EntryPoint="UP_UIWebViewDelegate_set__webView_shouldStartLoadWithRequest_navigationType__handler")]
		protected extern static void UP_UIWebViewDelegate_set__webView_shouldStartLoadWithRequest_navigationType__handler(string objUuid, string value);

		[DllImport("__Internal", EntryPoint="UP_UIWebViewDelegate_set__webViewDidFinishLoad__handler")]
		protected extern static void UP_UIWebViewDelegate_set__webViewDidFinishLoad__handler(string objUuid, string value);

		[DllImport("__Internal", EntryPoint="UP_UIWebViewDelegate_set__webViewDidStartLoad__handler")]
		protected extern static void UP_UIWebViewDelegate_set__webViewDidStartLoad__handler(string objUuid, string value);

		#endregion

		//
		// constructor
		//

		public UIWebViewDelegate() : base(_IosBaseClass._newHelper, "UP_UIWebViewDelegate")
		{
		}

		// it's assigned, we need reference to keep it from being GC
		private Action<UIWebView, NSError> _webView_didFailLoadWithError__handler_ref;
		private Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool> _webView_shouldStartLoadWithRequest_navigationType__handler_ref;
		private Action<UIWebView> _webViewDidFinishLoad__handler_ref;
		private Action<UIWebView> _webViewDidStartLoad__handler_ref;
	}

}
