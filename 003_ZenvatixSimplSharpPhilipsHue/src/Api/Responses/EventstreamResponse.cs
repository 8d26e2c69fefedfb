/*
 * Generic envelope for one event-stream message. It keeps "creationtime" as an unparsed string and
 * reads "data" as a list of T. Data is null if that key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class EventstreamResponse<T>
	{
		[JsonProperty("creationtime")]
		public string CreationTime
		{
			get
			{
				return this.creationTime;
			}
			set
			{
				this.creationTime = value;
			}
		}
		[JsonProperty("data")]
		public IList<T> Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		private string creationTime;

		private IList<T> data;
	}
}
