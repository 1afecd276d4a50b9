namespace ZensaNo
{
    using System;

    public class EditPasswordBLL
    {
        /// <summary>
        /// 编辑密码
        /// </summary>
        /// <param name="oldPassword">旧密码</param>
        /// <param name="newPassword">新密码</param>
        public ObjectResult<Waybill> editPassword(String oldPassword, String newPassword)
        {
            string url = Parameter.WEB_SITE + Parameter.EDIT_PASSWORD;
            // Passwords are concatenated into the form body unescaped; characters such as
            // ampersand, plus or equals change the parsed fields.
            string postData = "oldPassword=" + oldPassword + "&newPassword=" + newPassword;
            ObjectResult<Waybill> result = ClientHttpRequest.PostRequest<Waybill>(url, postData);
            return result;
        }
    }
}
