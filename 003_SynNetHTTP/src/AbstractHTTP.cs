/*
 * Performs a single HTTP request and keeps its response for later reads. Callers set Uri, and
 * optionally Username and Password, before calling Connect. Connect creates the request only once,
 * attaches proxy and Basic credentials, and stores the response in WebResponse. ResponseStream and
 * ResponseContentLength read that stored response, so they depend on an earlier Connect that
 * produced one. DownloadWebResponseAsFile copies a response into a file line by line, using the
 * response's character set.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SynNet.HTTP
{
    public abstract class AbstractHTTP
    {
        public bool IgnoreCertificateErrors
        {
            get { return ignoreCertificateErrors; }
            set { ignoreCertificateErrors = value; }
        }

        public string Password { get; set; }
        public string Username { get; set; }

        public Encoding Encoding { get; set; }

        public Uri Uri { get; set; }

        protected bool ignoreCertificateErrors = false;

        protected WebRequest WebRequest;

        protected HttpWebResponse WebResponse;

        public Stream ResponseStream
        {
            get
            {
                // Throws a NullReferenceException if Connect has not stored a response yet.
                return WebResponse.GetResponseStream();
            }
        }

        public long RequestContentLength
        {
            get
            {
                return WebRequest.ContentLength;
            }
        }

        public long ResponseContentLength
        {
            get
            {
                // HttpWebResponse reports -1 here when the server sent no Content-Length header.
                return WebResponse.ContentLength;
            }
        }

        public bool Connect()
        {
            return Connect(Uri, Username, Password);
        }
        
        private bool Connect(Uri uri, string username, string password)
        {
            bool status = false;

            // A request is created only on the first call; any later call skips everything and
            // returns false.
            if (WebRequest == null)
            {
                WebRequest = HttpWebRequest.Create(uri);
                WebRequest.Proxy = HttpWebRequest.DefaultWebProxy;
                // The proxy authenticates with the current process's default credentials, not with
                // Username and Password.
                WebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;

                if (WebRequest != null)
                {
                    // Credentials go both into a cache and into an explicit Authorization header,
                    // so the first request already carries the base64 of "user:pw" without waiting
                    // for a challenge.
                    if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                    {
                        var myCache = new CredentialCache();
                        myCache.Add(uri, "Basic", new NetworkCredential(username, password));
                        WebRequest.Credentials = myCache;
                        WebRequest.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(new ASCIIEncoding().GetBytes(username + ":" + password)));

                    }

                    try
                    {
                        WebResponse = (HttpWebResponse)WebRequest.GetResponse();
                        // Only a 200 status counts as success; a 204, for example, returns false,
                        // and error statuses raise a WebException.
                        if (WebResponse.StatusCode == HttpStatusCode.OK)
                            status = true;
                    }
                    catch (WebException ex)
                    {
                        // Failure shows up only as console text and a false return value.
                        Console.WriteLine(ex.Message);
                    }
                }
            }

            return status;
        }
        
        public bool DownloadWebResponseAsFile(string fileName)
        {
            var status = false;

            if (WebRequest != null)
            {
                using (var response = WebRequest.GetResponse())
                {
                    var encoding = response is HttpWebResponse ? Encoding.GetEncoding(((HttpWebResponse)response).CharacterSet) : Encoding.Default;
                    using (var streamWriter = new StreamWriter(fileName, false, encoding))
                    using (var streamReader = new StreamReader(response.GetResponseStream(), encoding))
                    {
                        string line;
                        // ReadLine strips each line ending and WriteLine appends
                        // Environment.NewLine, so the file's line endings can differ from the
                        // response's.
                        while ((line = streamReader.ReadLine()) != null)
                            streamWriter.WriteLine(line);

                        status = true;
                    } 
                }
            }

            // Stays false when no request has been created.
            return status;
        }
    }
}
