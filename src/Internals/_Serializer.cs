using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.Internals
{
	/// <summary>
	/// The JSON text that crosses to native code; a native object is {"class":…,"uuid":…}.
	/// </summary>
	internal static class _Serializer
	{
		// Strings stay strings, even those that look like dates.
		internal static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		internal static string _Serialize(object obj)
		{
			var native = obj as _IosBaseClass;
			if (native != null)
				return JsonConvert.SerializeObject(new Dictionary<string, string> { { "class", native._className }, { "uuid", native.Uuid } });
			if (obj is UnityEngine.Rect)
			{
				var r = (UnityEngine.Rect) obj;
				return JsonConvert.SerializeObject(new Dictionary<string, float> { { "x", r.x }, { "y", r.y }, { "width", r.width }, { "height", r.height } });
			}
			return JsonConvert.SerializeObject(obj);
		}

		/// <summary>
		/// Takes serialized text: a native object becomes its wrapper, an object a
		/// Dictionary&lt;object, object&gt;, an array an object[], a whole number a long.
		/// </summary>
		internal static object _Deserialize(object obj)
		{
			string text = obj as string;
			return text == null ? null : _FromToken(JsonConvert.DeserializeObject<JToken>(text, _settings));
		}

		private static object _FromToken(JToken token)
		{
			var jobject = token as JObject;
			if (jobject != null)
			{
				if (jobject.Count == 2 && jobject["class"] != null && jobject["uuid"] != null)
					return _ObjectCache._Create(_TypeNamed((string) jobject["class"]), (string) jobject["uuid"]);
				var dict = new Dictionary<object, object>();
				foreach (var property in jobject.Properties())
					dict[property.Name] = _FromToken(property.Value);
				return dict;
			}
			var jarray = token as JArray;
			if (jarray != null)
				return jarray.Select(_FromToken).ToArray();
			var jvalue = token as JValue;
			return jvalue == null ? null : jvalue.Value;
		}

		// The Foundation or UIKit type of that name, else NSObject.
		private static Type _TypeNamed(string className)
		{
			var assembly = typeof(NSObject).Assembly;
			return assembly.GetType("TELREVIK.iOS.Native.Foundation." + className)
				?? assembly.GetType("TELREVIK.iOS.Native.UIKit." + className)
				?? typeof(NSObject);
		}
	}
}
