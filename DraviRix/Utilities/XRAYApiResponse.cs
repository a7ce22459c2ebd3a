/*
 * Static helpers for reading REST responses: one checks whether a response declares a JSON media
 * type, and the others turn Newtonsoft tokens or objects into text, giving an empty string instead
 * of null.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;

namespace DraviRix.Utilities
{
    public static class XRAYApiResponse
    {


        public static bool IsJsonContentType(HttpResponseMessage response)
        {
            var contentType = response.Content.Headers.ContentType?.MediaType;
            // Matches any media type that begins with application/json, ignoring case; a missing
            // or empty Content-Type gives false.
            return !string.IsNullOrEmpty(contentType) && (contentType.Equals("application/json", StringComparison.OrdinalIgnoreCase) || contentType.StartsWith("application/json", StringComparison.OrdinalIgnoreCase));
        }

        public static string GetString(JToken jToken)
        {
            return jToken == null ? string.Empty : jToken.ToString();
        }

        public static string GetString(JObject jObject)
        {
            return jObject == null ? string.Empty : jObject.ToString();
        }

    }
}
