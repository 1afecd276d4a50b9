namespace ZensaNo
{
    /// <summary>
    /// Wrapper for the arriving endpoint that lists a loading sheet's waybills.
    /// </summary>
    public class ArrivingBLL
    {
        /// <summary>
        /// 查询装车单对应的运单
        /// </summary>
        /// <param name="loadingNo">装车单号</param>
        /// <returns>运单号</returns>
        public ObjectResult<string[]> getWaybillsByloadingNo(string loadingNo)
        {
            string url = Parameter.WEB_SITE + Parameter.GET_WAYBILLS_BY_LOADINGNO;
            string postData = "loadingNo=" + loadingNo;
            ObjectResult<string[]> result = ClientHttpRequest.PostRequest<string[]>(url, postData);
            return result;
        }
    }
}
