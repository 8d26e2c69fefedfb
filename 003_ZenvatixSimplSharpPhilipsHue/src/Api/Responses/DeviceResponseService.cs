/*
 * One entry of a device's services array. RId holds the resource id from "rid" and RType holds its
 * type name from "rtype", both as plain strings.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class DeviceResponseService
	{
		[JsonProperty("rid")]
		public string RId
		{
			get
			{
				return this.rid;
			}
			set
			{
				this.rid = value;
			}
		}
		[JsonProperty("rtype")]
		public string RType
		{
			get
			{
				return this.rtype;
			}
			set
			{
				this.rtype = value;
			}
		}

		private string rid;

		private string rtype;
	}
}
