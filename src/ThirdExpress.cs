namespace ZensaNo
{
    /// <summary>
    /// Holds a third-party express company or a next station (第三方快递公司) as returned by the server: a code and a name, the same JSON keys as Driver's.
    /// </summary>
    public class ThirdExpress : Driver
    {
    }
}
