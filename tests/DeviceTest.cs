using System.Threading;
using iOSDevice;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Foundation;
using TELREVIK.iOS.Native.UIKit;
using Xunit;

// The device is one, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: loads the device stand-in once and starts the library on a thread with no
/// SynchronizationContext, as a script thread with none, so callbacks run at once.
/// </summary>
public abstract class DeviceTest
{
	static DeviceTest()
	{
		Device.Load();
		var start = new Thread(() => UIDevice.CurrentDevice());
		start.Start();
		start.Join();
	}

	protected static JObject Shown(NSObject obj) => JObject.Parse(Device.Describe(obj));
}
