// Stand-in for ServiceStack's WebServiceException: a failed call's status code and field errors.
using System;
using System.Collections.Generic;

namespace ServiceStack
{
    public class WebServiceException : Exception
    {
        public WebServiceException(string message) : base(message)
        {
        }

        public int StatusCode { get; set; }
        public IDictionary<string, string[]> FieldErrors { get; set; }
    }
}
