namespace ZensaNo
{
    /// <summary>
    /// Holds one waybill as returned by the server.
    /// </summary>
    public class Waybill
    {
        /// 运单号
        private string _waybillno;

        public string waybillno
        {
            get { return this._waybillno; }
            set { this._waybillno = value; }
        }
    }
}
