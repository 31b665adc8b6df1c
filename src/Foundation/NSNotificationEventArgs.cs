/*
 * Carries a native notification to C# event handlers as their event arguments.
 */
using System;

namespace TELREVIK.iOS.Native.Foundation
{
	public class NSNotificationEventArgs : EventArgs
	{
		public readonly NSNotification notification;
		public NSNotificationEventArgs(NSNotification notification)
		{
			this.notification = notification;
		}
	}

}
