/*
 * Tests delivery through the default notification center. Each test registers Record or its own
 * handler with a name filter, a sender filter or both, and has the device post notifications. It
 * then removes the same observers before asserting on what was recorded. The tests also cover
 * rejection of a null handler and the device's model, idiom and battery values, including the
 * battery notifications posted while monitoring is on.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using iOSDevice;
using TELREVIK.Core;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

public class NotificationTests : DeviceTest
{
	readonly NSNotificationCenter center = NSNotificationCenter.DefaultCenter();
	/// <summary>
	/// xUnit builds a new instance for each test, so this list starts empty in every test.
	/// </summary>
	readonly List<(object sender, NSNotification note)> got = new List<(object, NSNotification)>();
	void Record(object sender, NSNotificationEventArgs e) => got.Add((sender, e.notification));

	[Fact]
	public void ObserverReceivesTheNotificationWithItsObjectAndUserInfo()
	{
		var device = UIDevice.CurrentDevice();
		center.AddObserver("LevelCleared", null, Record);
		Device.PostNotification("LevelCleared", device, "{\"level\":3,\"name\":\"Caves\"}");
		// This post has a different name, so the LevelCleared observer ignores it and
		// Assert.Single below holds.
		Device.PostNotification("OtherName", device, null);
		center.RemoveObserver("LevelCleared", null, Record);

		var (sender, note) = Assert.Single(got);
		Assert.Same(device, sender);
		Assert.Same(device, note.Object());
		// The JSON integer 3 comes back in userInfo as the long 3L.
		Assert.Equal(3L, note.UserInfo()["level"]);
		Assert.Equal("Caves", note.UserInfo()["name"]);
	}

	[Fact]
	public void SenderLimitsDeliveryAndNullNameReceivesEveryName()
	{
		var device = UIDevice.CurrentDevice();
		var other = NSOperationQueue.MainQueue();
		// A null name with a sender filter passes every name but only that sender, so "A" from the
		// main queue is dropped while "B" and "C" arrive, giving a count of 2.
		center.AddObserver(null, device, Record);
		Device.PostNotification("A", other, null);
		Device.PostNotification("B", device, null);
		Device.PostNotification("C", device, null);
		center.RemoveObserver(null, device, Record);

		Assert.Equal(2, got.Count);
		Assert.All(got, g => Assert.Same(device, g.sender));
	}

	[Fact]
	public void RemoveObserverStopsOnlyTheMatchingObserver()
	{
		var kept = new List<NSNotification>();
		EventHandler<NSNotificationEventArgs> keep = (s, e) => kept.Add(e.notification);
		center.AddObserver("Ping", null, Record);
		center.AddObserver("Ping", null, keep);
		// Removal matches name, sender and handler together, so removing Record leaves keep
		// registered: the first Ping reaches only keep, and the second, sent after keep is
		// removed, reaches no one.
		center.RemoveObserver("Ping", null, Record);
		Device.PostNotification("Ping", null, null);
		center.RemoveObserver("Ping", null, keep);
		Device.PostNotification("Ping", null, null);

		Assert.Empty(got);
		Assert.Single(kept);
		// The Ping was posted with a null object, so the notification's Object() is null.
		Assert.Null(kept[0].Object());
	}

	[Fact]
	public void NullHandlerThrows()
	{
		Assert.Throws<TELREVIKException>(() => center.AddObserver("Ping", null, null));
		Assert.Throws<TELREVIKException>(() => center.RemoveObserver("Ping", null, null));
	}

	[Fact]
	public void DeviceModelIdiomAndBatteryAsTheDeviceHasThem()
	{
		var device = UIDevice.CurrentDevice();
		Assert.Equal("iPhone", device.model);
		Assert.Equal(UIUserInterfaceIdiom.Phone, device.userInterfaceIdiom);
		Device.SetModel("iPad Pro");
		Assert.Equal(UIUserInterfaceIdiom.Pad, device.userInterfaceIdiom);
		// Puts back the model read above.
		Device.SetModel("iPhone");

		device.batteryMonitoringEnabled = false;
		Device.SetBattery(0.5f, UIDeviceBatteryState.Charging);
		// With monitoring off, the level reads -1 and the state Unknown, even though the device
		// was just given 0.5 and Charging.
		Assert.Equal(-1f, device.batteryLevel);
		Assert.Equal(UIDeviceBatteryState.Unknown, device.batteryState);

		device.batteryMonitoringEnabled = true;
		center.AddObserver("UIDeviceBatteryLevelDidChangeNotification", device, Record);
		center.AddObserver("UIDeviceBatteryStateDidChangeNotification", device, Record);
		// Once monitoring is on, the level already set on the device (0.5) shows without another
		// SetBattery.
		Assert.Equal(0.5f, device.batteryLevel);
		Device.SetBattery(0.25f, UIDeviceBatteryState.Unplugged);
		Assert.Equal(0.25f, device.batteryLevel);
		Assert.Equal(UIDeviceBatteryState.Unplugged, device.batteryState);
		center.RemoveObserver("UIDeviceBatteryLevelDidChangeNotification", device, Record);
		center.RemoveObserver("UIDeviceBatteryStateDidChangeNotification", device, Record);
		device.batteryMonitoringEnabled = false;

		// The single SetBattery made while observed changes both level and state, so exactly one
		// notification of each arrives, level first.
		Assert.Equal(2, got.Count);
		Assert.All(got, g => Assert.Same(device, g.sender));
		Assert.Equal(new[] { "UIDeviceBatteryLevelDidChangeNotification", "UIDeviceBatteryStateDidChangeNotification" }, got.Select(g => (string) Shown(g.note)["name"]));
	}
}
