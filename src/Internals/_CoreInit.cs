using System.Runtime.InteropServices;
using System.Threading;
using TELREVIK.Core;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Every class's static constructor touches _initialized, so this class initializer runs before
	/// the first native call: it hands native code the one entry it calls back through.
	/// </summary>
	internal static class _CoreInit
	{
		internal static bool _initialized;

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate string _CallbackHandler(string callbackUuid, string argsJson);

		// Native code keeps only the function pointer, so the delegate is kept here.
		private static _CallbackHandler _handler;

		[DllImport("__Internal", EntryPoint="UP_CallbackCache_set_handler")]
		private extern static void UP_CallbackCache_set_handler(_CallbackHandler handler);

		static _CoreInit()
		{
			// The thread that starts the library is the main (script) thread.
			CoreXT._mainContext = SynchronizationContext.Current;
			_handler = _CallbackCache._Call;
			UP_CallbackCache_set_handler(_handler);
			_initialized = true;
		}
	}
}
