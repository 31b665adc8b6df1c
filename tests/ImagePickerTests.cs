using System;
using System.Collections.Generic;
using System.IO;
using iOSDevice;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

public class ImagePickerTests : DeviceTest
{
	static string ImageFile()
	{
		string path = Path.Combine(Path.GetTempPath(), "picked.png");
		// Writes four bytes, which the first test reads back as the image's byte count.
		File.WriteAllBytes(path, new byte[] { 0x89, (byte) 'P', (byte) 'N', (byte) 'G' });
		return path;
	}

	[Fact]
	public void PickingAnImageRaisesDidFinishPickingMediaWithInfo()
	{
		var picker = new UIImagePickerController();
		picker.sourceType = UIImagePickerControllerSourceType.SavedPhotosAlbum;
		picker.cameraDevice = UIImagePickerControllerCameraDevice.Front;
		var shown = Shown(picker);
		// The enum settings reach the device as their int values.
		Assert.Equal(2, (int) shown["sourceType"]);
		Assert.Equal(1, (int) shown["cameraDevice"]);

		var picked = new List<(object sender, Dictionary<object, object> info)>();
		picker.DidFinishPickingMediaWithInfo += (s, e) => picked.Add((s, e.info));
		string path = ImageFile();
		Assert.True(Device.Pick(picker, path));

		// Exactly one event must arrive, with the picker itself as sender.
		var (sender, info) = Assert.Single(picked);
		Assert.Same(picker, sender);
		Assert.Equal("public.image", info["UIImagePickerControllerMediaType"]);
		// The image arrives as exactly NSObject, not a subclass.
		var image = Assert.IsType<NSObject>(info["UIImagePickerControllerOriginalImage"]);
		Assert.Equal(path, (string) Shown(image)["path"]);
		Assert.Equal(4, (int) Shown(image)["bytes"]);
	}

	[Fact]
	public void CancelRaisesDidCancelUntilTheHandlersAreRemoved()
	{
		var picker = new UIImagePickerController();
		int cancels = 0, picks = 0;
		EventHandler<EventArgs> onCancel = (s, e) => cancels++;
		EventHandler<UIImagePickerController.DidFinishPickingMediaWithInfoEventArgs> onPick = (s, e) => picks++;
		picker.DidCancel += onCancel;
		picker.DidFinishPickingMediaWithInfo += onPick;
		Device.Cancel(picker);
		// After both handlers are removed, a second cancel and a pick must not reach them, so the
		// counts stay at 1 and 0.
		picker.DidCancel -= onCancel;
		picker.DidFinishPickingMediaWithInfo -= onPick;
		Device.Cancel(picker);
		Device.Pick(picker, ImageFile());

		Assert.Equal(1, cancels);
		Assert.Equal(0, picks);
	}

	/// <summary>
	/// Overrides only DidCancel, so only the cancel selector should be registered with the native
	/// proxy.
	/// </summary>
	class CancelOnly : UIImagePickerControllerDelegate
	{
		public readonly List<UIImagePickerController> cancelled = new List<UIImagePickerController>();
		public override void DidCancel(UIImagePickerController picker) => cancelled.Add(picker);
	}

	[Fact]
	public void ScriptsOwnDelegateReceivesOnlyWhatItOverrides()
	{
		var picker = new UIImagePickerController();
		var own = new CancelOnly();
		picker.Delegate = own;
		Assert.Same(own, picker.Delegate);
		// The device lists the proxy's optionals; the overridden method's selector must be the
		// only one.
		Assert.Equal(new[] { "imagePickerControllerDidCancel:" }, Shown(own)["optionals"].ToObject<string[]>());

		Device.Cancel(picker);
		Assert.True(Device.Pick(picker, ImageFile()));
		// The pick returns true but reaches no override, and the single cancel carries the same
		// picker wrapper.
		Assert.Same(picker, Assert.Single(own.cancelled));
	}
}
