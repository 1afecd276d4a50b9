/*
 * Starts the app by loading ini.xml, or creating it with blank credentials and the current server
 * address. It then copies the URL, user name and password from the file into Parameter's static
 * fields and runs the login form. The BLL methods in these files build every URL from
 * Parameter.WEB_SITE, so this setup must finish before any request.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace ZensaNo
{
    static class Program
    {
        private static string _mCurrentPath;

        private static string Platform
        {
            get
            {
                return Environment.OSVersion.Platform.ToString();
            }
        }

        public static string CurrentPath
        {
            get
            {
                // Recomputes the assembly's directory from its CodeBase on each read; the field
                // only keeps the last value.
                _mCurrentPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                return _mCurrentPath;
            }
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [MTAThread]
        static void Main()
        {
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists(@"ini.xml"))
            {
                xDoc.Load(@"ini.xml");
            }
            else
            {
                // A new file gets an empty UserName and PassWord and the current
                // Parameter.WEB_SITE as Url, so the reads below find every node.
                xDoc.AppendChild(xDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlElement rootElement = xDoc.CreateElement("ROOT");
                xDoc.AppendChild(rootElement);

                XmlElement userElement = xDoc.CreateElement("User");
                XmlElement userNameElement = xDoc.CreateElement("UserName");
                userNameElement.InnerText = "";
                userElement.AppendChild(userNameElement);
                XmlElement passWordElement = xDoc.CreateElement("PassWord");
                passWordElement.InnerText = "";
                userElement.AppendChild(passWordElement);
                rootElement.AppendChild(userElement);

                XmlElement urlElement = xDoc.CreateElement("Url");
                urlElement.InnerText = Parameter.WEB_SITE;
                rootElement.AppendChild(urlElement);

                xDoc.Save(@"ini.xml");
            }

            // An existing file must contain ROOT/Url, ROOT/User/UserName and ROOT/User/PassWord,
            // since a missing node makes SelectSingleNode return null and the InnerText read
            // throw; the saved Url then replaces whatever Parameter.WEB_SITE held.
            string url = xDoc.SelectSingleNode("ROOT/Url").InnerText.Trim();
            Parameter.WEB_SITE = url;

            Parameter.userName = xDoc.SelectSingleNode("ROOT/User/UserName").InnerText.Trim();
            Parameter.passWord = xDoc.SelectSingleNode("ROOT/User/PassWord").InnerText.Trim();

            LoginForm loginForm = new LoginForm();
            //// 在应用程序中运行标准消息循环
            Application.Run(loginForm);
        }
    }
}
