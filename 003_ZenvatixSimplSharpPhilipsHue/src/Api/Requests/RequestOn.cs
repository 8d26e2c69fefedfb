/*
 * Wraps the on/off flag, so LightRequest serialises it nested as "on": {"on": value}.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestOn
	{
		[JsonProperty("on")]
		public bool On
		{
			get
			{
				return this.on;
			}
			set
			{
				this.on = value;
			}
		}

		private bool on;
	}
}
