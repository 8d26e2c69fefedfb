namespace pelvaVia
{
    /// <summary>
    /// One light service of a device: f device id, L display name, R light id.
    /// </summary>
    internal sealed class t
    {
        public string f;
        public string L;
        public string R;
    }

    /// <summary>
    /// A sensor device: f id, c name, and the ids of its services: R motion, L light level,
    /// M temperature, u device power, C contact.
    /// </summary>
    internal sealed class l
    {
        public string f;
        public string c;
        public string R;
        public string L;
        public string M;
        public string u;
        public string C;
    }

    /// <summary>
    /// A room or zone: f grouped_light id, L owner type, M owner id, R owner name.
    /// </summary>
    internal sealed class m
    {
        public string f;
        public string L;
        public string M;
        public string R;
    }

    /// <summary>
    /// A scene or smart scene: f id, R name, L group id.
    /// </summary>
    internal sealed class Z
    {
        public string f;
        public string R;
        public string L;
    }

    /// <summary>
    /// Light state: R on, L brightness in percent, M mirek, u and C the CIE x and y.
    /// </summary>
    internal sealed class a
    {
        public string f;
        public bool R;
        public double L;
        public int M;
        public double u;
        public double C;
    }

    /// <summary>
    /// Sensor state: R motion enabled, L light level, M temperature, u contact.
    /// </summary>
    internal sealed class G
    {
        public string f;
        public bool R;
        public int L;
        public double M;
        public bool u;
    }

    /// <summary>
    /// Group state: L brightness in percent, R on.
    /// </summary>
    internal sealed class J
    {
        public string f;
        public double L;
        public bool R;
    }

    /// <summary>
    /// Device power: R battery level.
    /// </summary>
    internal sealed class e
    {
        public string f;
        public int R;
    }
}
