/*
 * Carries a brightness as a double under "brightness"; a new instance holds 0 until it is set.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestDimming
	{
		[JsonProperty("brightness")]
		public double Brightness
		{
			get
			{
				return this.brightness;
			}
			set
			{
				this.brightness = value;
			}
		}

		private double brightness;
	}
}
