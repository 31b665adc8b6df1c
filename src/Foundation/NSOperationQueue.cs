/*
 * Gives access to the native main operation queue as a managed wrapper built from the id that
 * native code returns. NSNotificationCenter passes this queue's id when it adds observers, so
 * their blocks are scheduled on it.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using TELREVIK.iOS.Native.Internals;

namespace TELREVIK.iOS.Native.Foundation
{
	public partial class NSOperationQueue : NSObject
	{
		//
		// constructor
		//

		static NSOperationQueue()
		{
			if(_CoreInit._initialized) return;
		}

		// Class methods

		public static NSOperationQueue MainQueue()
		{
			string objUuid = UP_NSOperationQueue_mainQueue();
			return _ObjectCache._Create(typeof(NSOperationQueue), objUuid) as NSOperationQueue;
		}
	}
	

	public partial class NSOperationQueue
	{
		#region C direct import

		[DllImport("__Internal", EntryPoint="UP_NSOperationQueue_mainQueue")]
		protected extern static string UP_NSOperationQueue_mainQueue();

		#endregion
	}

}
