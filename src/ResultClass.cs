/*
 * Serializable result types carry an error code and message, and ResultResponse adds a typed data
 * payload.
 */
using System;

namespace PubVIP
{
    [Serializable]
    public class ResultClass
    {
        public string ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }


    [Serializable]
    public class ResultResponse<T> : ResultClass
    {
        public T data { get; set; }
    }
}
