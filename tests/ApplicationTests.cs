using System.Linq;
using iOSDevice;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

public class ApplicationTests : DeviceTest
{
	[Fact]
	public void WindowsAndTheRootController()
	{
		var app = UIApplication.SharedApplication();
		Assert.Same(app, UIApplication.SharedApplication());
		var key = app.keyWindow;
		Assert.IsType<UIWindow>(key);
		Assert.Same(key, Assert.Single(app.windows));
		Assert.IsType<UIViewController>(key.rootViewController);
		Assert.Same(key.rootViewController, UIApplication.deviceRootViewController);
	}

	[Fact]
	public void DeviceRootViewControllerFallsBackToAnyWindowThenNull()
	{
		var window = UIApplication.SharedApplication().keyWindow;
		var root = window.rootViewController;
		// With no key window, deviceRootViewController should fall back to another window's root,
		// and to null once that root is cleared too.
		Device.SetKeyWindow(null);
		try
		{
			Assert.Same(root, UIApplication.deviceRootViewController);
			Device.SetRootViewController(window, null);
			Assert.Null(UIApplication.deviceRootViewController);
		}
		finally
		{
			// Restores the root and then the key window even when an assertion fails, so later
			// tests start from the same device state.
			Device.SetRootViewController(window, root);
			Device.SetKeyWindow(window);
		}
	}

	[Fact]
	public void CanOpenURLForTheSchemesTheDeviceHasAppsFor()
	{
		var app = UIApplication.SharedApplication();
		Assert.True(app.CanOpenURL(NSURL.URLWithString("https://example.org/game")));
		Assert.True(app.CanOpenURL(NSURL.URLWithString("mailto:support@example.org")));
		// A scheme with no app on the device gives false, and so does a null URL.
		Assert.False(app.CanOpenURL(NSURL.URLWithString("mygame://level/3")));
		Assert.False(app.CanOpenURL(null));
	}

	[Fact]
	public void WhiteColorIsTheDevicesWhite()
	{
		var white = UIColor.WhiteColor();
		Assert.Same(white, UIColor.WhiteColor());
		var shown = Shown(white);
		// The device reports each component of white as 1.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "red", "green", "blue", "alpha" }.Select(c => (int) shown[c]));
	}

	[Fact]
	public void TextFieldReturnsWhatWasTyped()
	{
		var field = new UITextField();
		Assert.Equal("UITextField", (string) Shown(field)["class"]);
		Assert.Equal("", field.text);
		Device.Type(field, "Player");
		// Typing appends to the existing text: Player followed by " One" gives Player One.
		Device.Type(field, " One");
		Assert.Equal("Player One", field.text);
	}
}
