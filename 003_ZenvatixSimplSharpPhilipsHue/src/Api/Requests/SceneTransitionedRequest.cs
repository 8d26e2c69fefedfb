/*
 * Scene recall body that adds a transition time: its "recall" object holds both an "action" and an
 * int "duration". It uses its own nested recall type because RequestRecall<T> carries only an
 * action and has no duration.
 */
using System;
using Newtonsoft.Json;

namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	public class SceneTransitionedRequest
	{
		public class RequestTransitionedRecall
		{
			[JsonProperty("action")]
			public SceneRequestAction Action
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
			[JsonProperty("duration")]
			public int Duration
			{
				get
				{
					return this.duration;
				}
				set
				{
					this.duration = value;
				}
			}

			private SceneRequestAction action;

			private int duration;
		}
		[JsonProperty("recall")]
		public SceneTransitionedRequest.RequestTransitionedRecall Recall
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
		/// <summary>
		/// Creates the recall object up front, so Action and Duration can be set on it without a
		/// null check.
		/// </summary>
		public SceneTransitionedRequest()
		{
			this.Recall = new SceneTransitionedRequest.RequestTransitionedRecall();
		}

		private SceneTransitionedRequest.RequestTransitionedRecall recall;
	}
}
