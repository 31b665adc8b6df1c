using System;
using System.Threading;

namespace TELREVIK.Core
{
	public static class CoreXT
	{
		// The main (script) thread's context, captured by _CoreInit when the library starts.
		internal static SynchronizationContext _mainContext;

		/// <summary>
		/// Hands the action to the main thread; with no such context, or when already there, it
		/// runs at once.
		/// </summary>
		public static void RunOnMainThread(Action action)
		{
			if (_mainContext == null || SynchronizationContext.Current == _mainContext)
				action();
			else
				_mainContext.Post(_ => action(), null);
		}
	}
}
