/*
 * Tests HTTPGet and HTTPPost against a local HttpListener. Each test first calls Serve, which
 * starts a background task that answers one request with a given status and text and stores the
 * request's method, Authorization header, content type and body in fields. The test then runs the
 * client and checks the reply. Tests that read the stored fields first wait up to ten seconds for
 * that task. xUnit builds a new instance for each test, so each test gets its own listener and
 * port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SynNet.HTTP;
using Xunit;

namespace SynNet.HTTP.Tests
{
    // A one-request HttpListener on 127.0.0.1 and a free port; it keeps what it was sent.
    public class HttpTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;
        private Task served;
        private string method, authorization, contentType, body;

        public HttpTests()
        {
            // Port 0 makes the operating system pick a free port; the probe is stopped at once so
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            // HttpListener only accepts prefixes that end with "/".
            listener.Prefixes.Add(url);
            listener.Start();
        }

        public void Dispose() => listener.Close();

        private void Serve(int status, string answer)
        {
            served = Task.Run(() =>
            {
                // GetContext blocks until one request arrives; with no request, it blocks until
                // Dispose closes the listener.
                var context = listener.GetContext();
                // All request fields are stored before the response is sent, so a test that has
                // its reply can read method without waiting for the task.
                method = context.Request.HttpMethod;
                authorization = context.Request.Headers["Authorization"];
                contentType = context.Request.ContentType;
                using (var reader = new StreamReader(context.Request.InputStream))
                    body = reader.ReadToEnd();
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                // The length is set before any bytes are written, so the reply goes out with a
                // fixed Content-Length.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });
        }

        [Fact]
        public void Get_ReturnsBody()
        {
            Serve(200, "Hallo Welt");

            var get = new HTTPGet(url + "status.xml");

            using (var reader = new StreamReader(get.ResponseStream))
                Assert.Equal("Hallo Welt", reader.ReadToEnd());
            Assert.Equal("GET", method);
        }

        [Fact]
        public async Task Get_WithUserAndPassword_SendsBasicAuthorization()
        {
            Serve(200, "ok");

            new HTTPGet(url, "anna", "geheim");

            // Whichever task finishes first ends the wait; on timeout, authorization stays null
            // and the assertion fails rather than hanging.
            await Task.WhenAny(served, Task.Delay(10000));
            // The expected header is "anna:geheim" as ASCII bytes, Base64-encoded, after "Basic ".
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("anna:geheim")), authorization);
        }

        [Fact]
        public void DownloadWebResponseAsFile_WritesBody()
        {
            Serve(200, "Zeile 1\nZeile 2 äöü");
            var file = Path.GetTempFileName();
            try
            {
                var get = new HTTPGet(url);

                Assert.True(get.DownloadWebResponseAsFile(file));
                // ReadAllLines splits on "\n" into two lines, and reading as UTF-8 checks that the
                // umlauts come back unchanged.
                Assert.Equal(new[] { "Zeile 1", "Zeile 2 äöü" }, File.ReadAllLines(file, Encoding.UTF8));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task DoPost_SendsFormBody_TrueOn200()
        {
            Serve(200, "ok");
            var post = new HTTPPost { Uri = new Uri(url) };

            bool result = post.DoPost(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("name", "Müller & Söhne"),
                new KeyValuePair<string, string>("id", "7"),
            });

            await Task.WhenAny(served, Task.Delay(10000));
            Assert.True(result);
            Assert.Equal("POST", method);
            Assert.Equal("application/x-www-form-urlencoded", contentType);
            // ü is the UTF-8 bytes C3 BC, so it appears as %c3%bc. A space becomes +, "&" becomes
            // %26, and the pairs are joined with "&" in list order.
            Assert.Equal("name=M%c3%bcller+%26+S%c3%b6hne&id=7", body);
        }

        [Fact]
        public async Task DoPost_IgnoringCertificateErrors_LeavesOtherRequestsChecked()
        {
            Serve(200, "ok");
            var post = new HTTPPost { Uri = new Uri(url), IgnoreCertificateErrors = true };
            try
            {
                Assert.True(post.DoPost(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("a", "b") }));
                await Task.WhenAny(served, Task.Delay(10000));
                // The test expects DoPost to leave the process-wide callback null; the finally
                // block resets it anyway so later tests are not affected.
                Assert.Null(ServicePointManager.ServerCertificateValidationCallback);
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
        }

        [Fact]
        public async Task DoPost_EmptyList_SendsRequest()
        {
            Serve(200, "ok");

            Assert.True(new HTTPPost { Uri = new Uri(url) }.DoPost(new List<KeyValuePair<string, string>>()));
            await Task.WhenAny(served, Task.Delay(10000));
            Assert.Equal("POST", method);
        }

        [Theory]
        [InlineData(202)]
        [InlineData(500)]
        public void DoPost_Non200Answer_ReturnsFalse(int status)
        {
            Serve(status, "no");
            var post = new HTTPPost { Uri = new Uri(url) };

            Assert.False(post.DoPost(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("a", "b") }));
        }
    }
}
