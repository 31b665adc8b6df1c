/*
 * Reads the native device's battery details, model and interface idiom through calls keyed by
 * Uuid, and CurrentDevice supplies the instance. Numeric states come back as ints and are cast to
 * the enums declared here and in UIUserInterfaceIdiom.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.UIKit
{
	/// <summary>
	/// Values count up from 0, so Unplugged is 1, Charging 2 and Full 3; batteryState casts the
	/// native int straight to this type.
	/// </summary>
	public enum UIDeviceBatteryState {
	    Unknown = 0,
	    Unplugged,
	    Charging,
	    Full
	}

	public partial class UIDevice : TELREVIK.iOS.Native.Foundation.NSObject
	{
		//
		// constructor
		//

		static UIDevice()
		{
			if(_CoreInit._initialized) return;
		}

		// Properties

		public virtual float batteryLevel {
			get {
				return UP_UIDevice_get_batteryLevel(Uuid);
			}
		}

		/// <summary>
		/// The property has a setter only, so managed code cannot read the current setting back.
		/// </summary>
		public virtual bool batteryMonitoringEnabled {
			set {
				UP_UIDevice_set_batteryMonitoringEnabled(Uuid, value);
			}
		}

		public virtual UIDeviceBatteryState batteryState {
			get {
				// The cast is unchecked: a native value of 2 becomes Charging, while a number
				// outside 0 to 3 gives an undeclared enum value rather than an error.
				return (UIDeviceBatteryState) UP_UIDevice_get_batteryState(Uuid);
			}
		}

		public virtual string model {
			get {
				return UP_UIDevice_get_model(Uuid);
			}
		}

		public virtual UIUserInterfaceIdiom userInterfaceIdiom {
			get {
				// The same unchecked cast is used here, so 0 gives Phone and 1 gives Pad.
				return (UIUserInterfaceIdiom) UP_UIDevice_get_userInterfaceIdiom(Uuid);
			}
		}

		// Class methods

		public static UIDevice CurrentDevice()
		{
			string objUuid = UP_UIDevice_currentDevice();
			return _ObjectCache._Create(typeof(UIDevice), objUuid) as UIDevice;
		}
	}

	public partial class UIDevice
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UIDevice_get_batteryLevel")]
		protected extern static float UP_UIDevice_get_batteryLevel(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIDevice_set_batteryMonitoringEnabled")]
		protected extern static void UP_UIDevice_set_batteryMonitoringEnabled(string objUuid, bool value);

		[DllImport("__Internal", EntryPoint="UP_UIDevice_get_batteryState")]
		protected extern static int UP_UIDevice_get_batteryState(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIDevice_get_model")]
		protected extern static string UP_UIDevice_get_model(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIDevice_get_userInterfaceIdiom")]
		protected extern static int UP_UIDevice_get_userInterfaceIdiom(string objUuid);

		[DllImport("__Internal", EntryPoint="UP_UIDevice_currentDevice")]
		protected extern static string UP_UIDevice_currentDevice();

		#endregion
	}

}
