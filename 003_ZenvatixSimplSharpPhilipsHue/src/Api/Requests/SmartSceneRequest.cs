/*
 * Recall body for a SmartSceneRequestAction. Unlike SceneRequest it has no constructor, so Recall
 * stays null until assigned.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class SmartSceneRequest
	{
		[JsonProperty("recall")]
		public RequestRecall<SmartSceneRequestAction> Recall
		{
			get
			{
				return this.recall;
			}
			set
			{
				this.recall = value;
			}
		}

		private RequestRecall<SmartSceneRequestAction> recall;
	}
}
