/*
 * Holds the body of a light update as five optional parts, each written by Newtonsoft.Json under a
 * fixed key: on/off, dimming, dynamics, colour and colour temperature. Each part is its own
 * request object and starts null, so a caller creates only the parts it wants to set. The C# names
 * differ from the JSON keys in spelling: Colour is written as "color" and ColourTemperature as
 * "color_temperature".
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class LightRequest
	{
		[JsonProperty("on")]
		public RequestOn On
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
		[JsonProperty("dimming")]
		public RequestDimming Dimming
		{
			get
			{
				return this.dimming;
			}
			set
			{
				this.dimming = value;
			}
		}
		[JsonProperty("dynamics")]
		public RequestDynamics Dynamics
		{
			get
			{
				return this.dynamics;
			}
			set
			{
				this.dynamics = value;
			}
		}
		[JsonProperty("color")]
		public RequestColour Colour
		{
			get
			{
				return this.colour;
			}
			set
			{
				this.colour = value;
			}
		}
		[JsonProperty("color_temperature")]
		public RequestColourTemperature ColourTemperature
		{
			get
			{
				return this.colourTemperature;
			}
			set
			{
				this.colourTemperature = value;
			}
		}

		private RequestOn on;

		private RequestDimming dimming;

		private RequestDynamics dynamics;

		private RequestColour colour;

		private RequestColourTemperature colourTemperature;
	}
}
