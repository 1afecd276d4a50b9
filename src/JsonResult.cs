/*
 * Turns server JSON into result objects with Json.NET and never lets a parse error escape to the
 * caller.
 */
using System;

namespace ZensaNo
{
    class JsonResult
    {
        public static RequestResult JsonToRequestResult(string json)
        {
            // These defaults are returned only when deserializing throws; a successful parse
            // replaces the whole object.
            RequestResult result = new RequestResult();
            result.success = false;
            result.result = false;
            result.msg = "Request Error!";

            try
            {
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<RequestResult>(json);
            }
            catch (Exception)
            {
            }

            return result;
        }

        public static ObjectResult<T> JsonToObjectResult<T>(string json)
        {
            ObjectResult<T> result = null;

            try
            {
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<ObjectResult<T>>(json);
            }
            catch (Exception)
            {
                // On a parse error the caller gets an object with success set to false and every
                // other field left at its default.
                result = new ObjectResult<T>();
                result.success = false;
            }

            return result;
        }
    }
}
