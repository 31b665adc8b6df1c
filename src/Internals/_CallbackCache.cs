using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// The callbacks that native code can call, by id.
	/// </summary>
	internal static class _CallbackCache
	{
		private class Entry
		{
			internal Func<Delegate, Dictionary<string, object>, object> callback;
			internal Delegate _delegate;
			// Kept so that the owner lives as long as native code can call it.
			internal object owner;
		}

		private static readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();

		internal static string _Add(Func<Delegate, Dictionary<string, object>, object> callback, Delegate _delegate, object owner)
		{
			string id = Guid.NewGuid().ToString();
			_entries[id] = new Entry { callback = callback, _delegate = _delegate, owner = owner };
			return id;
		}

		internal static void _Remove(string id)
		{
			_entries.Remove(id);
		}

		/// <summary>
		/// The entry that _CoreInit hands to native code: args are one JSON object.
		/// </summary>
		internal static string _Call(string callbackUuid, string argsJson)
		{
			Entry entry;
			if (!_entries.TryGetValue(callbackUuid, out entry)) return null;
			var args = JsonConvert.DeserializeObject<Dictionary<string, object>>(argsJson, _Serializer._settings);
			object ret = entry.callback(entry._delegate, args);
			return ret == null ? null : ret.ToString();
		}
	}
}
