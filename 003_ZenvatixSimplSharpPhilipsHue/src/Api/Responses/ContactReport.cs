/*
 * Holds the contact state as a raw string read from the "state" key.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class ContactReport
	{
		[JsonProperty("state")]
		public string State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}

		private string state;
	}
}
