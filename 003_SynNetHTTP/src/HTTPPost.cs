/*
 * Sends form data to the inherited Uri as an HTTP POST and reports whether the server answered 200
 * OK. DoPost builds the request, applies proxy and credential settings from the base class, writes
 * the body produced by GetEncodedString, and stores the response in WebResponse for callers to
 * read afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace SynNet.HTTP
{
    public class HTTPPost : AbstractHTTP
    {
        public bool DoPost(List<KeyValuePair<string, string>> parameters)
        {
            bool status = false;

            WebRequest = HttpWebRequest.Create(this.Uri);
            WebRequest.Proxy = HttpWebRequest.DefaultWebProxy;
            WebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
            var httpRequest = WebRequest as HttpWebRequest;
            if (IgnoreCertificateErrors && httpRequest != null)
            {
                httpRequest.ServerCertificateValidationCallback = delegate(object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
                {
                    return true;
                };
            }
            
            // Credentials are attached when either value is set; a missing half of the
            // Username:Password pair is concatenated as an empty string.
            if (!string.IsNullOrEmpty(Username) || !string.IsNullOrEmpty(Password))
            {
                var myCache = new CredentialCache();
                myCache.Add(Uri, "Basic", new NetworkCredential(Username, Password));
                WebRequest.Credentials = myCache;
                // The header sends Basic credentials with the first request rather than waiting
                // for a 401 challenge, which the cache alone would answer.
                WebRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(Username + ":" + Password)));

            }
            WebRequest.ContentType = "application/x-www-form-urlencoded";
            WebRequest.Method = "POST";

            var encodedString = GetEncodedString(parameters);
            if(encodedString != null)
            {
                // ContentLength has to be set before GetRequestStream is called; ASCII is enough
                // because UrlEncode leaves only ASCII characters.
                var bytes = Encoding.ASCII.GetBytes(encodedString);
                WebRequest.ContentLength = bytes.Length;
                using (var stream = WebRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            try
            {
                // GetResponse throws WebException for error status codes, so those go to the catch
                // and return false; a success code other than 200, such as 201, also returns
                // false.
                WebResponse = (HttpWebResponse)WebRequest.GetResponse();
                if (WebResponse.StatusCode == HttpStatusCode.OK)
                    status = true;
            }
            catch (WebException ex)
            {
                Console.WriteLine(ex.Message);
            }
            
            return status;
        }

        /// <summary>
        /// Joins pairs in list order with &amp; between them, URL-encoding each key and value, so
        /// [(a,1),(b,x y)] gives a=1&amp;b=x+y; null or empty input yields an empty string.
        /// </summary>
        private static string GetEncodedString(IList<KeyValuePair<string, string>> parameters)
        {
            var stringBuffer = new StringBuilder();
            if (parameters != null && parameters.Count > 0)
            {
                for (var i = 0; i < parameters.Count; i++)
                {
                    var entry = parameters[i];
                    if (i > 0)
                        stringBuffer.Append("&");

                    stringBuffer.Append(HttpUtility.UrlEncode(entry.Key));
                    stringBuffer.Append("=");
                    stringBuffer.Append(HttpUtility.UrlEncode(entry.Value));
                }
            }

            return stringBuffer.ToString();
        }

    }
}
