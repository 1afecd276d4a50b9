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
            // Passwords are escaped, so an ampersand, plus or equals sign in them stays in its field.
            string postData = "oldPassword=" + Uri.EscapeDataString(oldPassword) + "&newPassword=" + Uri.EscapeDataString(newPassword);
            ObjectResult<Waybill> result = ClientHttpRequest.PostRequest<Waybill>(url, postData);
            return result;
        }
    }
}
