/*
 * Maps one device: its id, its metadata, and a "services" array that lists linked resources by rid
 * and rtype. Services is null when the key is missing and may also be empty, so guard it before
 * looping.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class DeviceResponse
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
		[JsonProperty("metadata")]
		public ResponseMetadata Metadata
		{
			get
			{
				return this.metadata;
			}
			set
			{
				this.metadata = value;
			}
		}
		[JsonProperty("services")]
		public DeviceResponseService[] Services
		{
			get
			{
				return this.services;
			}
			set
			{
				this.services = value;
			}
		}

		private string id;

		private ResponseMetadata metadata;

		private DeviceResponseService[] services;
	}
}
