/*
 * Carries a driver's code and name as two plain get/set properties, returned in arrays by
 * PackageListBLL.
 */
namespace ZensaNo
{
    public class Driver
    {
        /// 司机工号
        private string _code;

        public string code
        {
            get { return this._code; }
            set { this._code = value; }
        }

        /// 司机名称
        private string _name;

        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }
    }
}
