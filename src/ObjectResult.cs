namespace ZensaNo
{
    /// <summary>
    /// A server answer that also carries data of type T under the JSON key data.
    /// </summary>
    public class ObjectResult<T> : RequestResult
    {
        private T _data;

        public T data
        {
            get { return this._data; }
            set { this._data = value; }
        }
    }
}
