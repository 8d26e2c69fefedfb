/*
 * Holds a colour point as two doubles under "x" and "y", nested inside RequestColour. Both are 0
 * until set.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestXY
	{
		[JsonProperty("x")]
		public double X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.x = value;
			}
		}
		[JsonProperty("y")]
		public double Y
		{
			get
			{
				return this.y;
			}
			set
			{
				this.y = value;
			}
		}

		private double x;

		private double y;
	}
}
