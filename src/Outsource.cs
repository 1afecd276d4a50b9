namespace ZensaNo
{
    /// <summary>
    /// Holds an outsource channel (外包渠道) as returned by the server: a code and a name, the same JSON keys as Driver's.
    /// </summary>
    public class Outsource : Driver
    {
    }
}
