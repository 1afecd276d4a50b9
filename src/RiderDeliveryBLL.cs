/*
 * Queries riders and outsource channels and posts waybills for rider delivery. Each call posts a
 * form-style body to Parameter.WEB_SITE plus an endpoint constant through
 * ClientHttpRequest.PostRequest<T> and returns the ObjectResult as it is. The methods keep no
 * state between calls.
 */
namespace ZensaNo
{
    using System;

    public class RiderDeliveryBLL
    {
        /// <summary>
        /// 获取外包渠道的骑士
        /// </summary>
        public ObjectResult<Rider[]> getOutsourceRider(String outsource)
        {
            string url = Parameter.WEB_SITE + Parameter.GET_OUTSOURCERIDER;
            // Riders are filtered by one outsource value, and the data is an array of Rider.
            string postData = "outsource=" + outsource;
            ObjectResult<Rider[]> result = ClientHttpRequest.PostRequest<Rider[]>(url, postData);
            return result;
        }

        /// <summary>
        /// 查询外包渠道
        /// </summary>
        public ObjectResult<Outsource[]> getOutsource()
        {
            string url = Parameter.WEB_SITE + Parameter.GET_OUTSOURCE;
            // Sends an empty body; the data is an array of Outsource.
            ObjectResult<Outsource[]> result = ClientHttpRequest.PostRequest<Outsource[]>(url, "");
            return result;
        }

        /// <summary>
        /// 获取全部的网点骑士
        /// </summary>
        /// <returns></returns>
        public ObjectResult<Rider[]> getRider()
        {
            string url = Parameter.WEB_SITE + Parameter.GET_RIDER;
            // Sends an empty body to GET_RIDER; the data is an array of Rider.
            ObjectResult<Rider[]> result = ClientHttpRequest.PostRequest<Rider[]>(url, "");
            return result;
        }

        /// <summary>
        /// 网点派送和外包派送
        /// 发骑手派送
        /// </summary>
        /// <param name="waybillnos">运单号</param>
        /// <param name="rider">骑士工号</param>
        /// <returns>装车单号</returns>
        public ObjectResult<string> getLoadingNo(string waybillnos, String rider)
        {
            string url = Parameter.WEB_SITE + Parameter.RIDER_DELIVERY;
            // Several waybill numbers travel as one waybillnos string, and the data returned is
            // one string, which the summary documents as the loading number.
            string postData = "waybillnos=" + waybillnos + "&rider=" + rider;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }

        /// <summary>
        /// 查询运单是否发骑士派送
        /// </summary>
        public ObjectResult<string> deliveryCheck(string waybillno)
        {
            string url = Parameter.WEB_SITE + Parameter.SEND_CHECK;
            // Posts one waybill number to SEND_CHECK, and the answer is a single string in data.
            string postData = "waybillno=" + waybillno;
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }
    }
}
