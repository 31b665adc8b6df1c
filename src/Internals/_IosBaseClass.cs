using System.Runtime.InteropServices;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// Root of the wrappers: holds the uuid of the native object.
	/// </summary>
	public class _IosBaseClass
	{
		/// <summary>
		/// Passed to a constructor to say that the subclass allocates the native object itself.
		/// </summary>
		public sealed class _NewHelper
		{
		}

		public static readonly _NewHelper _newHelper = new _NewHelper();

		[DllImport("__Internal", EntryPoint="UP_NSObject_alloc_init")]
		protected extern static string UP_NSObject_alloc_init(string className);

		protected string _uuid;
		// The native class name, written with the uuid when the wrapper is serialized.
		internal string _className;

		//
		// constructor
		//

		static _IosBaseClass()
		{
			if(_CoreInit._initialized) return;
		}

		/// <summary>
		/// Allocates the native object of this class's name.
		/// </summary>
		public _IosBaseClass()
		{
			_Init(GetType().Name, UP_NSObject_alloc_init(GetType().Name));
		}

		public _IosBaseClass(_NewHelper helper)
		{
		}

		public string Uuid
		{
			get { return _uuid; }
		}

		protected internal void _Init(string className, string uuid)
		{
			_className = className;
			_uuid = uuid;
			_ObjectCache._Register(this);
		}
	}
}
