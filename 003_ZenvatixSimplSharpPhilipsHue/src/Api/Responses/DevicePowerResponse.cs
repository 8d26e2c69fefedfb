/*
 * Maps a device power resource: its string id, the owner reference and the nested "power_state"
 * object. PowerState stays null when the payload omits that key, so check it before reading its
 * fields.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class DevicePowerResponse
	{
		[JsonProperty("id")]
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		[JsonProperty("owner")]
		public ResponseOwner Owner
		{
			get
			{
				return this.owner;
			}
			set
			{
				this.owner = value;
			}
		}
		[JsonProperty("power_state")]
		public ResponsePowerState PowerState
		{
			get
			{
				return this.powerState;
			}
			set
			{
				this.powerState = value;
			}
		}

		private string id;

		private ResponseOwner owner;

		private ResponsePowerState powerState;
	}
}
