namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	/// <summary>
	/// Smart scene recall action, written on the wire by name.
	/// </summary>
	public enum SmartSceneRequestAction
	{
		activate
	}
}
