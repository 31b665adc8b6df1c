using System;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UIWebView : UIView
	{
		/// <summary>
		/// Forwards each web view callback to the static handler fields.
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
				        // With no handler set, every load request is refused.
				        return false;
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
}
