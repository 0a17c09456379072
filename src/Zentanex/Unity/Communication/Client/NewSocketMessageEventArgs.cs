/*
 * Event data carrying one received socket message as an untyped object.
 */
using System;

namespace Zentanex.Unity.Communication.Client
{
	public class NewSocketMessageEventArgs: EventArgs
	{
		public object Message{get;set;}
	}
}
