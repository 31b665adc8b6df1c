using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// One wrapper per native object, found by its uuid.
	/// </summary>
	internal static class _ObjectCache
	{
		private static readonly Dictionary<string, _IosBaseClass> _objects = new Dictionary<string, _IosBaseClass>();

		internal static void _Register(_IosBaseClass obj)
		{
			_objects[obj.Uuid] = obj;
		}

		/// <summary>
		/// The wrapper registered for the uuid, else a new one of the type, made without running its
		/// constructors so that nothing is allocated natively; null for a null or empty uuid.
		/// </summary>
		internal static object _Create(Type type, string uuid)
		{
			if (string.IsNullOrEmpty(uuid)) return null;
			_IosBaseClass obj;
			if (_objects.TryGetValue(uuid, out obj)) return obj;
			obj = (_IosBaseClass) FormatterServices.GetUninitializedObject(type);
			obj._Init(type.Name, uuid);
			return obj;
		}
	}
}
