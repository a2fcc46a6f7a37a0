/*
 * Each constructor sets the target, and credentials if given, then calls Connect at once, so the
 * response is fetched during construction and the success flag is discarded.
 */
using System;

namespace SynNet.HTTP
{
    public class HTTPGet : AbstractHTTP
    {
        public HTTPGet(string uri)
        {
            this.Uri = new Uri(uri);

            Connect();
        }

        public HTTPGet(string uri, string username, string password)
        {
            this.Uri = new Uri(uri);
            this.Username = username;
            this.Password = password;

            Connect();
        }
    }
}
