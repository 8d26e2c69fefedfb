namespace pelvaVia
{
    internal enum eHueEventType
    {
        LightOn,
        LightOff,
        LightBrightness,
        LightColour,
        LightTemp,
        GroupOn,
        GroupOff,
        GroupBrightness,
        GroupColour,
        GroupTemp,
        SensorEnabled,
        SensorDisabled,
        MotionDetected,
        LightLevel,
        Temperature,
        SceneSet,
        DevicePower,
        Contact,
        NoContact
    }

    /// <summary>
    /// One change read from the event stream: its kind, the id of the resource it happened to,
    /// when, and its values (brightness, mirek, x and y, level…), if any.
    /// </summary>
    internal interface IHueEvent
    {
        eHueEventType GetEventType();
        string GetRid();
        string GetTimestamp();
        double[] GetValues();
    }
}
