/*
 * Carries a colour temperature as an int under "mirek", so fractional values cannot be sent.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestColourTemperature
	{
		[JsonProperty("mirek")]
		public int Mirek
		{
			get
			{
				return this.mirek;
			}
			set
			{
				this.mirek = value;
			}
		}

		private int mirek;
	}
}
