/*
 * Maps one button resource: its string id, the owner reference, the metadata holding the control
 * id, and the last event under "button". Metadata and Button are separate objects that no
 * constructor creates, so they stay null when the JSON lacks those keys. Check them before reading
 * their fields.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class ButtonResponse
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
		[JsonProperty("metadata")]
		public ButtonMetadata Metadata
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
		[JsonProperty("button")]
		public ButtonLastEvent Button
		{
			get
			{
				return this.button;
			}
			set
			{
				this.button = value;
			}
		}

		private string id;

		private ResponseOwner owner;

		private ButtonMetadata metadata;

		private ButtonLastEvent button;
	}
}
