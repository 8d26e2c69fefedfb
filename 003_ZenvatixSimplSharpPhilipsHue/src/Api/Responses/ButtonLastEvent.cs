/*
 * Reads a button's most recent event from "last_event" as a raw string, without mapping it to
 * fixed values.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class ButtonLastEvent
	{
		[JsonProperty("last_event")]
		public string LastEvent
		{
			get
			{
				return this.lastEvent;
			}
			set
			{
				this.lastEvent = value;
			}
		}

		private string lastEvent;
	}
}
