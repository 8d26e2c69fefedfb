/*
 * Wraps a RequestXY point under the key "xy"; it is null until assigned.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestColour
	{
		[JsonProperty("xy")]
		public RequestXY XY
		{
			get
			{
				return this.xy;
			}
			set
			{
				this.xy = value;
			}
		}

		private RequestXY xy;
	}
}
