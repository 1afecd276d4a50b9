/*
 * Every BLL request URL is WEB_SITE followed by one of these paths. Because they are static,
 * changing WEB_SITE at run time, as the tests do, redirects every later request.
 */
namespace ZensaNo
{
    /// <summary>
    /// The server address, the saved credentials and the path of each server endpoint.
    /// </summary>
    public static class Parameter
    {
        /// 服务器地址; Program replaces it with ini.xml's ROOT/Url
        public static string WEB_SITE = "http://localhost:8088";

        /// 用户名
        public static string userName = "";

        /// 密码
        public static string passWord = "";

        public const string LOGIN = "/login";
        public const string EDIT_PASSWORD = "/editPassword";
        public const string GET_WAYBILLS_BY_LOADINGNO = "/getWaybillsByloadingNo";
        public const string CREATE_PACKAGES = "/createPackages";
        public const string GET_PACKAGES = "/getPackages";
        public const string GET_NEXT_STATION = "/getNextStation";
        public const string GET_EXPRESS = "/getExpress";
        public const string GET_DRIVER = "/getDriver";
        public const string PACKAGESCAN = "/packageScan";
        public const string ADD_PACKAGE = "/addPackage";
        public const string SCANSMALLPACK = "/scanSmallPack";
        public const string ADD_LOADING = "/addLoading";
        public const string GET_OUTSOURCERIDER = "/getOutsourceRider";
        public const string GET_OUTSOURCE = "/getOutsource";
        public const string GET_RIDER = "/getRider";
        public const string RIDER_DELIVERY = "/riderDelivery";
        public const string SEND_CHECK = "/sendCheck";
    }
}
