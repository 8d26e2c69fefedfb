/*
 * Maps one contact resource: its id, its owner, an "enabled" flag and a nested "contact_report"
 * holding the state string. Enabled is a plain bool, so a payload without that key reads as false.
 * A missing "contact_report" leaves ContactReport null.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class ContactResponse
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
		[JsonProperty("contact_report")]
		public ContactReport ContactReport
		{
			get
			{
				return this.contactReport;
			}
			set
			{
				this.contactReport = value;
			}
		}

		private string id;

		private ResponseOwner owner;

		private bool enabled;

		private ContactReport contactReport;
	}
}
