/*
 * Carries an int "duration" value, which is 0 on a new instance until Duration is set.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestDynamics
	{
		[JsonProperty("duration")]
		public int Duration
		{
			get
			{
				return this.duration;
			}
			set
			{
				this.duration = value;
			}
		}

		private int duration;
	}
}
