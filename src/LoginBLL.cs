namespace ZensaNo
{
    /// <summary>
    /// Wrapper for the login endpoint; a successful login opens the session that later requests
    /// carry.
    /// </summary>
    public class LoginBLL
    {
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="passWord">密码</param>
        public ObjectResult<string> login(string userName, string passWord)
        {
            string url = Parameter.WEB_SITE + Parameter.LOGIN;
            string postData = "userName=" + userName + "&passWord=" + System.Uri.EscapeDataString(passWord);
            ObjectResult<string> result = ClientHttpRequest.PostRequest<string>(url, postData);
            return result;
        }
    }
}
