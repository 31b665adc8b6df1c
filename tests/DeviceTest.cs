using System.Runtime.CompilerServices;
using System.Threading;
using iOSDevice;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

// The device is one, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class DeviceTest
{
	/// <summary>
	/// Before any test: loads the device stand-in and starts the library on a thread with no
	/// SynchronizationContext, as a script thread with none, so callbacks run at once.
	/// </summary>
	[ModuleInitializer]
	internal static void Start()
	{
		Device.Load();
		var start = new Thread(() => UIDevice.CurrentDevice());
		start.Start();
		start.Join();
	}

	protected static JObject Shown(NSObject obj) => JObject.Parse(Device.Describe(obj));
}
