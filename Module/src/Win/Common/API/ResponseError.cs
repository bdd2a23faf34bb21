/*
 * Three shapes for deserializing error replies: a single error string, a map of errors keyed by
 * name with each value a JSON array, and a public message wrapper.
 */
using System.Collections.Generic;

namespace Win.Common.API
{
    sealed class ErrorResponse
    {
        public string Errors { get; set; }
    }

    sealed class ComplexErrorResponse
    {
        public Dictionary<string, Newtonsoft.Json.Linq.JArray> Errors { get; set; }
    }

    public sealed class ResponseError
    {
        public string Message { get; set; }
    }

}
