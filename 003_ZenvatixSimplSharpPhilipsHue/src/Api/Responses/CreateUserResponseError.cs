/*
 * Describes a failure with an int "type" code, an "address" string and a "description" text.
 * CreateUserResponse and CreateUserResponseErrorWrapper both use it. The code is kept as a plain
 * int and is not mapped to meanings here.
 */
using System;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Responses
{
	public class CreateUserResponseError
	{
		[JsonProperty("type")]
		public int Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		[JsonProperty("address")]
		public string Address
		{
			get
			{
				return this.address;
			}
			set
			{
				this.address = value;
			}
		}
		[JsonProperty("description")]
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		private int type;

		private string address;

		private string description;
	}
}
