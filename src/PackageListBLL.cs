/*
 * Wraps the package, loading, driver and courier endpoints. Each method joins Parameter.WEB_SITE
 * with an endpoint constant, builds a form-style body from its arguments, posts it through
 * ClientHttpRequest.PostRequest<T> and returns the ObjectResult unchanged. The methods share no
 * state, so they can be called in any order once Program.Main has set WEB_SITE. Argument values
 * are appended to the body as given.
 */
namespace ZensaNo
{
    using System;
    using System.Globalization;

    public class PackageListBLL
    {
        /// <summary>
        /// 包裹单装车
        /// </summary>
        /// <returns></returns>
        public ObjectResult<string> createPackages(string netWork)
        {
            // netWork is the only field sent, and the reply data is a single string.
            string url = Parameter.WEB_SITE + Parameter.CREATE_PACKAGES;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, "netWork=" + netWork);
            return result;
        }

        /// <summary>
        /// 获取司机
        /// </summary>
        public ObjectResult<Driver[]> getPackages(string netWork)
        {
            string url = Parameter.WEB_SITE + Parameter.GET_PACKAGES;
            // Posts the same netWork field as createPackages but expects the reply data as an
            // array of Driver.
            ObjectResult<Driver[]> result = ClientHttpRequest.PostRequest<Driver[]>(url, "netWork=" + netWork);
            return result;
        }
        /// <summary>
        /// 查询快递点(下一站)
        /// </summary>
        /// <returns></returns>
        public ObjectResult<ThirdExpress[]> getNextStation()
        {
            string url = Parameter.WEB_SITE + Parameter.GET_NEXT_STATION;
            // Sends an empty body; the reply data is an array of ThirdExpress.
            ObjectResult<ThirdExpress[]> result = ClientHttpRequest.PostRequest<ThirdExpress[]>(url, "");
            return result;
        }

        /// <summary>
        /// 查询所有第三方快递公司
        /// </summary>
        /// <returns></returns>
        public ObjectResult<ThirdExpress[]> getExpress()
        {
            string url = Parameter.WEB_SITE + Parameter.GET_EXPRESS;
            // Makes the same empty-body post as getNextStation, but to the GET_EXPRESS endpoint.
            ObjectResult<ThirdExpress[]> result = ClientHttpRequest.PostRequest<ThirdExpress[]>(url, "");
            return result;
        }

        /// <summary>
        /// 查询司机
        /// </summary>
        /// <returns></returns>
        public ObjectResult<Driver[]> getDriver(String code)
        {
            string url = Parameter.WEB_SITE + Parameter.GET_DRIVER;
            // Sends one driver code, but the data comes back as an array of Driver.
            string postData = "code=" + code;
            ObjectResult<Driver[]> result = ClientHttpRequest.PostRequest<Driver[]>(url, postData);
            return result;
        }

        /// <summary>
        /// 包裹单查询运单精细化状态
        /// </summary>
        public ObjectResult<string> packageScan(string waybillno)
        {
            string url = Parameter.WEB_SITE + Parameter.PACKAGESCAN;
            // Posts one waybill number, and the reply data is one string.
            string postData = "waybillno=" + waybillno;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }
 
        /// <summary>
        /// 添加包裹和包裹信息
        /// </summary>
        /// <returns></returns>
        public ObjectResult<string> addPackage(string waybillnos, string packageNo, Double weight, Double length, Double width, Double height, Int32 nextNetworkId, string status)
        {
            // waybillnos is sent whole under the waybillnosBill field, so several numbers must
            // already be joined into one string by the caller; nextNetworkId goes in through plain
            // string concatenation.
            string url = Parameter.WEB_SITE + Parameter.ADD_PACKAGE;
            // Doubles are written in the invariant culture, so 1.5 goes as 1.5 on any device;
            // none of the values are URL-escaped.
            string postData = "waybillnosBill=" + waybillnos + "&packageNo=" + packageNo + "&weight=" + weight.ToString(CultureInfo.InvariantCulture) + "&length=" + length.ToString(CultureInfo.InvariantCulture) + "&width=" + width.ToString(CultureInfo.InvariantCulture) + "&height=" + height.ToString(CultureInfo.InvariantCulture) + "&nextNetworkId=" + nextNetworkId + "&status=" + status;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }
        /// <summary>
        /// 外包派送扫描三方小包
        /// </summary>
        /// <returns></returns>
        public ObjectResult<string> scanSmallPack(string waybillno)
        {
            string url = Parameter.WEB_SITE + Parameter.SCANSMALLPACK;
            // Uses the same one-field body as packageScan, posted to the SCANSMALLPACK endpoint.
            string postData = "waybillno=" + waybillno;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }

        /// <summary>
        /// 外包派送装车方法
        /// </summary>
        /// <param name="smallPacks">小包号</param>
        /// <param name="driver">司机</param>
        /// <param name="thirdExpressCode">第三方</param>
        /// <returns></returns>
        public ObjectResult<string> addLoading(string smallPacks, string driver, string thirdExpressCode)
        {
            string url = Parameter.WEB_SITE + Parameter.ADD_LOADING;
            // smallPacks travels as one string field, like waybillnosBill in addPackage, while
            // driver and thirdExpressCode are sent as given.
            string postData = "smallPacks=" + smallPacks + "&driver=" + driver + "&thirdExpressCode=" + thirdExpressCode;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }
    }
}
