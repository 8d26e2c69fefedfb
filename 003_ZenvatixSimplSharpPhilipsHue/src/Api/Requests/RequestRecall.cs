/*
 * Generic wrapper that writes a value of any type T under "action". SceneRequest and
 * SmartSceneRequest each use it with their own action type.
 */
using System;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class RequestRecall<T>
	{
		[JsonProperty("action")]
		public T Action
		{
			get
			{
				return this.action;
			}
			set
			{
				this.action = value;
			}
		}

		private T action;
	}
}
