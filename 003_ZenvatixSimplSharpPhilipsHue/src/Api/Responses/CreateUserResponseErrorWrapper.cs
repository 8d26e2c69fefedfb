/*
 * Holds only the "error" part of a reply, using the same error type as CreateUserResponse.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class CreateUserResponseErrorWrapper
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

		private CreateUserResponseError error;
	}
}
