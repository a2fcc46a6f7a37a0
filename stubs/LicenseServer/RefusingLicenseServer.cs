// Stand-in for the vendor's SOAP licence server (ExecuteLicenseAction, GetLicenseModules, GetActivationStates): it refuses every request.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseServer
{
    /// <summary>
    /// Listens on 127.0.0.1 only (HTTPS with a self-signed certificate) and answers each
    /// SOAP request with its response element holding no licence data and statusCode 603
    /// (LicenseStatus_InvalidSerial): no serial is known here, so none is accepted.
    /// </summary>
    public sealed class RefusingLicenseServer : IDisposable
    {
        public const int RefusedStatusCode = 603;

        private readonly TcpListener _listener;
        private readonly Thread _thread;

        public X509Certificate2 Certificate { get; }

        public RefusingLicenseServer(int port = 443)
        {
            Certificate = loadCertificate();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            _thread = new Thread(acceptLoop) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// A throwaway self-signed certificate for CN=127.0.0.1, shipped beside this file (no
        /// password), so the stand-in can speak HTTPS as the client requires.
        /// </summary>
        private static X509Certificate2 loadCertificate()
        {
            using (var stream = typeof(RefusingLicenseServer).Assembly.GetManifestResourceStream("RefusingLicenseServer.pfx"))
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return new X509Certificate2(buffer.ToArray(), string.Empty, X509KeyStorageFlags.Exportable);
            }
        }

        private void acceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => answer(client));
                }
            }
            catch (SocketException)
            {
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void answer(TcpClient client)
        {
            try
            {
                using (client)
                using (var ssl = new SslStream(client.GetStream()))
                {
                    ssl.AuthenticateAsServer(Certificate);
                    var body = readRequestBody(ssl);
                    var reply = Encoding.UTF8.GetBytes(refusal(operationName(body)));
                    var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                        + reply.Length + "\r\nConnection: close\r\n\r\n");
                    ssl.Write(head);
                    ssl.Write(reply);
                    ssl.Flush();
                }
            }
            catch (Exception)
            {
                // a broken connection gets no answer
            }
        }

        private static byte[] readRequestBody(Stream stream)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                header.Append((char)b);
            }
            int length = 0;
            foreach (var line in header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring("Content-Length:".Length).Trim());
                if (line.Equals("Expect: 100-continue", StringComparison.OrdinalIgnoreCase))
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
            }
            var body = new byte[length];
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) break;
                read += n;
            }
            return body;
        }

        /// <summary>The local name of the element inside the SOAP body, e.g. "executeLicenseAction".</summary>
        private static string operationName(byte[] soap)
        {
            var doc = new XmlDocument();
            doc.Load(new MemoryStream(soap));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            var operation = doc.SelectSingleNode("/s:Envelope/s:Body/*", ns);
            return operation.LocalName;
        }

        private static string refusal(string operation)
        {
            return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
                + "<ns2:" + operation + "Response xmlns:ns2=\"http://webservice.licenseserver.cyterix.de/\">"
                + "<return><statusCode>" + RefusedStatusCode + "</statusCode></return>"
                + "</ns2:" + operation + "Response></s:Body></s:Envelope>";
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
