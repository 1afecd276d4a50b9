namespace ZensaNo
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Posts form fields to the server and reads its JSON answer. One CookieContainer serves every
    /// request, so the session that the login opens carries over to later requests.
    /// </summary>
    public class ClientHttpRequest
    {
        private static CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// Never returns null: when the server can't be reached or answers nothing, the result has
        /// success and result false and msg saying why.
        /// </summary>
        public static ObjectResult<T> PostRequest<T>(string url, string postData)
        {
            ObjectResult<T> result = new ObjectResult<T>();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                request.CookieContainer = cookies;
                byte[] body = Encoding.UTF8.GetBytes(postData);
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string json = reader.ReadToEnd();
                    result.msg = "The server answered nothing.";
                    if (json.Trim() != "")
                    {
                        result = JsonResult.JsonToObjectResult<T>(json) ?? result;
                    }
                }
            }
            catch (Exception ex)
            {
                result.msg = "Can't reach the server: " + ex.Message;
            }

            return result;
        }
    }
}
