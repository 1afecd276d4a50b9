namespace ZensaNo
{
    /// <summary>
    /// Holds a network or outsource rider (骑士) as returned by the server: a code and a name, the same JSON keys as Driver's.
    /// </summary>
    public class Rider : Driver
    {
    }
}
