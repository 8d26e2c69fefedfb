/*
 * Reads the int "control_id" from button metadata; if that key is missing, the value stays 0.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class ButtonMetadata
	{
		[JsonProperty("control_id")]
		public int ControlId
		{
			get
			{
				return this.controlId;
			}
			set
			{
				this.controlId = value;
			}
		}

		private int controlId;
	}
}
