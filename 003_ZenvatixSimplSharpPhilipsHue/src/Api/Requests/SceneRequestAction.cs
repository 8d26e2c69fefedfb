namespace Zenvatix.SimplSharp.PhilipsHue.Api.Requests
{
	/// <summary>
	/// Scene recall action, written on the wire by name.
	/// </summary>
	public enum SceneRequestAction
	{
		active,
		inactive
	}
}
