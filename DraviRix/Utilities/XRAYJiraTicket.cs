/*
 * Fetches one Jira issue by key when the object is constructed, using the server and credentials
 * held by XRAYRestApi.Instance, and copies selected fields into public strings. The request is
 * synchronous and uses HTTP Basic authentication. Only a WebException is caught: it is logged, and
 * every field except key keeps its empty default.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;
using DraviRix.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Policy;
using System.Net.Http;
using System.Windows.Forms;

namespace DraviRix.Utilities
{
    /// <summary>
    /// This class holds details of an XRAY Jira Ticket
    /// </summary>
    public class XRAYJiraTicket
    {
        /// <summary>
        /// Ticket ID(key)
        /// </summary>
        public string key = "";
        /// <summary>
        /// Ticket status
        /// </summary>
        public string status = "";
        /// <summary>
        /// Summary of the ticket
        /// </summary>
        public string summary = "";
        /// <summary>
        /// Description of the ticket
        /// </summary>
        public string description = "";
        /// <summary> 
        /// Found at SW version
        /// </summary>
        public string found_version_sw = "";
        /// <summary>
        /// Component
        /// </summary>
        public string component = "";





        public XRAYJiraTicket( string key) {

            // key is set before the request, so it keeps the requested key even when the fetch
            // fails.
            this.key = key;

            // The URL is built by plain concatenation; for example, key ABC-1 gives
            // {Server}/rest/api/latest/issue/ABC-1.
            HttpWebRequest request =(HttpWebRequest) HttpWebRequest.Create(XRAYRestApi.Instance.Server + "/rest/api/latest/issue/" + key);
            request.Method = "GET";
            string cred = XRAYRestApi.Instance.UserID + ":" + XRAYRestApi.Instance.Password;
            // The value is "user:password" encoded as ASCII bytes and then Base64. Under ASCII
            // encoding, characters outside ASCII become '?'.
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(cred));

            try 
            {
                // GetResponse throws WebException for non-success status codes, which sends
                // control to the catch below.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader readStream = new StreamReader(response.GetResponseStream());
                string responseString = readStream.ReadToEnd();
            
                JObject parsedJson = JObject.Parse(responseString);
                // GetString turns a missing final property into an empty string.
                status = XRAYApiResponse.GetString(parsedJson["fields"]["status"]["name"]);	
                summary = XRAYApiResponse.GetString(parsedJson["fields"]["summary"]);
                description = WikiToHTML(XRAYApiResponse.GetString(parsedJson["fields"]["description"]));
                // The custom field is copied as the token's text, so an object or array value
                // comes out as JSON text.
                found_version_sw = XRAYApiResponse.GetString(parsedJson["fields"]["customfield_11201"]);
                if (parsedJson["fields"]["components"] != null)
                {
                    JToken components = parsedJson["fields"]["components"];
                    // Each component overwrites the previous one, so only the last component's
                    // name is kept; an empty array leaves component empty.
                    foreach (JToken componentToken in components)                
                    {
                        component =XRAYApiResponse.GetString(componentToken["name"]);
                    }
                }
            } 
            catch (WebException e)
            {

                DraviRix.Generic.Logger.Instance.Log(DraviRix.Generic.Severity.Exception, "XRAYReader", "Getting ticket details for (" + key + ") failed : " + e.Message);
 
            }
      
        }

        /// <summary>
        /// HTML-encodes first so that only the tags added here become markup, then turns *text*
        /// into bold and newlines into paragraph breaks. For example, "a *b*\nc" gives "&lt;p&gt;a
        /// &lt;strong&gt;b&lt;/strong&gt;&lt;/p&gt;&lt;p&gt;c&lt;/p&gt;".
        /// </summary>
        private string WikiToHTML(string wikiFormattedText)
        {
            string text = Regex.Replace(WebUtility.HtmlEncode(wikiFormattedText), @"\*([^\*]+)\*", @"<strong>$1</strong>");
            text = Regex.Replace(text, "\n", "</p><p>");
            text = text.Replace("\n", "<br/>");
            text = "<p>" + text + "</p>";
            return text;
        }



    }

}
