/*
 * Request body with one "enabled" flag, which is false until Enabled is set.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class MotionRequest
	{
		[JsonProperty("enabled")]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.enabled = value;
			}
		}

		private bool enabled;
	}
}
