/*
 * Request body for recalling a scene, with a "recall" object that carries a SceneRequestAction.
 * The constructor creates that object, so Recall.Action can be set at once without a null check.
 */
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class SceneRequest
	{
		[JsonProperty("recall")]
		public RequestRecall<SceneRequestAction> Recall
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
		public SceneRequest()
		{
			this.Recall = new RequestRecall<SceneRequestAction>();
		}

		private RequestRecall<SceneRequestAction> recall;
	}
}
