// Stand-in for ServiceStack's WebServiceException (ServiceStack.Client is not served here):
// a failed service call with its status code and the service's field errors.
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
