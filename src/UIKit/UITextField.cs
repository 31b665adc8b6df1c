/*
 * Wraps a native text field and reads its text from native code on every access, with nothing
 * cached.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.UIKit
{
	public partial class UITextField : UIControl
	{
		//
		// constructor
		//

		static UITextField()
		{
			if(_CoreInit._initialized) return;
		}

		// Properties

		public virtual string text {
			get {
				// There is no setter, so text can only be read through this wrapper.
				return UP_UITextField_get_text(Uuid);
			}
		}
	}

	public partial class UITextField
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_UITextField_get_text")]
		protected extern static string UP_UITextField_get_text(string objUuid);

		#endregion
	}

}
