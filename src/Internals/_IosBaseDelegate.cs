using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Base of the delegates and data sources: a native proxy object that calls back into C#.
	/// </summary>
	public class _IosBaseDelegate : NSObject
	{
		/// <summary>
		/// Tells the native proxy which optional selectors it answers.
		/// </summary>
		[DllImport("__Internal", EntryPoint="UP_ProtocolBase_add_optionals")]
		protected extern static void UP_ProtocolBase_add_optionals(string objUuid, string value);

		//
		// constructor
		//

		static _IosBaseDelegate()
		{
			if(_CoreInit._initialized) return;
		}

		public _IosBaseDelegate(_NewHelper helper, string nativeClassName) : base(helper)
		{
			_Init(nativeClassName, UP_NSObject_alloc_init(nativeClassName));
			_InitImplementedMethods();
		}

		/// <summary>
		/// Subclasses register the callbacks that they implement.
		/// </summary>
		protected virtual void _InitImplementedMethods()
		{
		}
	}
}
