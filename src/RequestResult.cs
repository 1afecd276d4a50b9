namespace ZensaNo
{
    /// <summary>
    /// The server's answer: success when it understood the request, result when it did the work,
    /// msg saying why not. The lowercase property names are the JSON keys.
    /// </summary>
    public class RequestResult
    {
        private bool _success;

        public bool success
        {
            get { return this._success; }
            set { this._success = value; }
        }

        private bool _result;

        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        private string _msg;

        public string msg
        {
            get { return this._msg; }
            set { this._msg = value; }
        }
    }
}
