/*
 * Tests how a web view asks whether to load a followed link and then reports the start, finish or
 * failure of that load. Follow sets the static shouldStartLoadHandler and subscribes to the static
 * load events, has the device follow a link on the shared view, then unhooks everything so later
 * calls see none of it. The events and errors lists are per test and build up across several
 * Follow calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iOSDevice;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using UnityEngine;
using Xunit;

public class WebViewTests : DeviceTest
{
	readonly UIWebView webView = new UIWebView(new Rect(0, 0, 320, 480));
	readonly List<string> events = new List<string>();
	readonly List<NSError> errors = new List<NSError>();

	// Records what the web view reports of one link followed.
	List<string> Follow(string url, Func<UIWebView, NSURLRequest, UIWebViewNavigationType, bool> shouldStart)
	{
		// Follow returns the shared events list, not a copy, so a second call's result also holds
		// the first call's entries.
		EventHandler<EventArgs> started = (s, e) => events.Add("start"), finished = (s, e) => events.Add("finish");
		EventHandler<UIWebView.DidFailLoadEventArgs> failed = (s, e) => { events.Add("fail"); errors.Add(e.error); };
		UIWebView.shouldStartLoadHandler = shouldStart;
		UIWebView.DidStartLoad += started;
		UIWebView.DidFinishLoad += finished;
		UIWebView.DidFailLoad += failed;
		Device.FollowLink(webView, url, UIWebViewNavigationType.LinkClicked);
		UIWebView.DidStartLoad -= started;
		UIWebView.DidFinishLoad -= finished;
		UIWebView.DidFailLoad -= failed;
		UIWebView.shouldStartLoadHandler = null;
		return events;
	}

	[Fact]
	public void AllowedLoadStartsThenFinishes()
	{
		string page = Path.Combine(Path.GetTempPath(), "help.html");
		File.WriteAllText(page, "<p>Help</p>");
		var asked = new List<(UIWebView, NSURLRequest, UIWebViewNavigationType)>();

		Assert.Equal(new[] { "start", "finish" }, Follow("file://" + page, (w, r, t) => { asked.Add((w, r, t)); return true; }));
		var (view, request, type) = Assert.Single(asked);
		Assert.Same(webView, view);
		Assert.Equal("file://" + page, (string) Shown(request)["URL"]);
		Assert.Equal(UIWebViewNavigationType.LinkClicked, type);
	}

	[Fact]
	public void FailedLoadsGiveTheDevicesError()
	{
		Follow("file:///no/such/page.html", (w, r, t) => true);
		Follow("https://example.org/news", (w, r, t) => true);

		Assert.Equal(new[] { "start", "fail", "start", "fail" }, events);

		// These are Foundation's NSURLErrorDomain codes for a missing file (-1100) and for no
		// Internet connection (-1009).
		Assert.Equal(new[] { -1100, -1009 }, new[] { errors[0].Code(), errors[1].Code() });
		Assert.All(errors, e => Assert.Equal("NSURLErrorDomain", e.Domain()));
		Assert.Equal("The Internet connection appears to be offline.", errors[1].LocalizedDescription());
	}

	[Fact]
	public void RefusedLoadsDoNothingAndUnhandledOnesGoOn()
	{
		// A handler returning false stops the load before it starts, so no event is recorded; with
		// no handler the load goes ahead and fails.
		Assert.Empty(Follow("https://example.org/", (w, r, t) => false));
		Assert.Equal(new[] { "start", "fail" }, Follow("https://example.org/", null));
	}
}
