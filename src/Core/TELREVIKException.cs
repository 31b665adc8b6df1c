/*
 * The library's exception type, which carries only a message.
 */
using System;

namespace TELREVIK.Core
{
	public class TELREVIKException : Exception
	{
		public TELREVIKException(string message) : base(message)
		{
		}
	}
}
