/*
 * Maps one element of a user-creation reply. It holds an "error" object, a "success" map from
 * string to string, or neither. Whichever key is absent stays null, so callers tell the outcome
 * apart by checking which property is non-null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class CreateUserResponse
	{
		[JsonProperty("error")]
		public CreateUserResponseError Error
		{
			get
			{
				return this.error;
			}
			set
			{
				this.error = value;
			}
		}
		[JsonProperty("success")]
		public Dictionary<string, string> Success
		{
			get
			{
				return this.success;
			}
			set
			{
				this.success = value;
			}
		}

		private CreateUserResponseError error;

		private Dictionary<string, string> success;
	}
}
