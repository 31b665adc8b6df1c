// Stand-in for the iOS device, C# part: maps the library's "__Internal" imports to the device
// stand-in built from device.cpp (a Unity app links them instead), and wraps the driver calls:
// what the device's user or the OS does. Not part of the library.
using System;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;

namespace iOSDevice
{
	public static class Device
	{
		const string Lib = "iosdevice";
		static bool _loaded;

		[DllImport(Lib)] static extern void DRV_post(string name, string senderUuid, string userInfoJson);
		[DllImport(Lib)] static extern void DRV_setBattery(float level, int state);
		[DllImport(Lib)] static extern void DRV_setModel(string model);
		[DllImport(Lib)] static extern void DRV_setKeyWindow(string windowUuid);
		[DllImport(Lib)] static extern void DRV_setRootViewController(string windowUuid, string controllerUuid);
		[DllImport(Lib)] static extern void DRV_type(string fieldUuid, string text);
		[DllImport(Lib)] static extern bool DRV_pick(string pickerUuid, string path);
		[DllImport(Lib)] static extern void DRV_cancel(string pickerUuid);
		[DllImport(Lib)] static extern bool DRV_selectRow(string pickerUuid, int row, int component);
		[DllImport(Lib)] static extern bool DRV_followLink(string webViewUuid, string url, int navigationType);
		[DllImport(Lib)] static extern string DRV_describe(string uuid);

		/// <summary>
		/// Call once before the library: its native half is then this device.
		/// </summary>
		public static void Load()
		{
			if (_loaded) return;
			NativeLibrary.SetDllImportResolver(typeof(NSObject).Assembly, (name, assembly, path) =>
				name == "__Internal" ? NativeLibrary.Load(Lib, typeof(Device).Assembly, null) : IntPtr.Zero);
			_loaded = true;
		}

		public static void PostNotification(string name, NSObject sender, string userInfoJson) => DRV_post(name, sender?.Uuid, userInfoJson);
		public static void SetBattery(float level, UIDeviceBatteryState state) => DRV_setBattery(level, (int) state);
		public static void SetModel(string model) => DRV_setModel(model);
		/// <summary>Null leaves no window key.</summary>
		public static void SetKeyWindow(UIWindow window) => DRV_setKeyWindow(window?.Uuid);
		public static void SetRootViewController(UIWindow window, UIViewController controller) => DRV_setRootViewController(window.Uuid, controller?.Uuid);
		public static void Type(UITextField field, string text) => DRV_type(field.Uuid, text);
		/// <summary>The user picks the image file; false when it can't be read.</summary>
		public static bool Pick(UIImagePickerController picker, string path) => DRV_pick(picker.Uuid, path);
		public static void Cancel(UIImagePickerController picker) => DRV_cancel(picker.Uuid);
		/// <summary>The user selects a row; false when the picker has no such row.</summary>
		public static bool SelectRow(UIPickerView picker, int row, int component) => DRV_selectRow(picker.Uuid, row, component);
		/// <summary>The user follows a link; false when the web view's delegate refused the load.</summary>
		public static bool FollowLink(UIWebView webView, string url, UIWebViewNavigationType type) => DRV_followLink(webView.Uuid, url, (int) type);
		/// <summary>JSON of what the device shows of the object.</summary>
		public static string Describe(NSObject obj) => DRV_describe(obj.Uuid);
	}
}
