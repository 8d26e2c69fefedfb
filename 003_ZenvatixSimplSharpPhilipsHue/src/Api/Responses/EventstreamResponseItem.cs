/*
 * Reads only the "type" string of an event item; no other key has a matching property here.
 */
using System;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class EventstreamResponseItem
	{
		[JsonProperty("type")]
		public string Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		private string type;
	}
}
