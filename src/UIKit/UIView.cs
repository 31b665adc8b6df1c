using UnityEngine;
using System.Runtime.InteropServices;
using TELREVIK.iOS.Native.Internals;
using TELREVIK.iOS.Native.Foundation;

namespace TELREVIK.iOS.Native.UIKit
{
	public class UIView : UIResponder
	{
		#region C direct import

		/// <summary>
		/// Creates a view of the named class with the serialized frame and returns its id.
		/// </summary>
		[DllImport("__Internal", EntryPoint="UP_UIView_alloc_initWithFrame_")]
		protected extern static string UP_UIView_alloc_initWithFrame_(string className, string frame);

		#endregion

		//
		// constructor
		//

		static UIView()
		{
			if(_CoreInit._initialized) return;
		}

		public UIView()
		{
		}

		public UIView(_NewHelper helper) : base(helper)
		{
		}
	}
}
