// Stand-in for the Crestron SDK (the control processor's SDK is not available here).
// HttpsClient does real HTTPS through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using Crestron.SimplSharp.Net.Http;

namespace Crestron.SimplSharp.Net.Http
{
    /// <summary>
    /// Keeps the URL text as given and gives it back from ToString; unlike the Crestron class, it
    /// does not split the URL into host, port and path.
    /// </summary>
    public class UrlParser
    {
        private readonly string url;

        public UrlParser(string url) { this.url = url; }

        public override string ToString() => url;
    }
}

namespace Crestron.SimplSharp.Net.Https
{
    public enum RequestType
    {
        Get,
        Post,
        Put,
    }

    public class HttpsHeader
    {
        public HttpsHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class HttpsHeaders
    {
        private readonly List<HttpsHeader> headers = new List<HttpsHeader>();

        /// <summary>Adds a header; a null header is ignored.</summary>
        public void AddHeader(HttpsHeader header)
        {
            if (header != null)
            {
                headers.Add(header);
            }
        }

        internal List<HttpsHeader> Items => headers;
    }

    public class HttpsClientRequest
    {
        private HttpsHeaders header = new HttpsHeaders();

        public UrlParser Url { get; set; }

        public HttpsHeaders Header
        {
            get { return header; }
            set { header = value ?? new HttpsHeaders(); }
        }

        public RequestType RequestType { get; set; }

        /// <summary>The body, sent as UTF-8 application/json when not null.</summary>
        public string ContentString { get; set; }
    }

    public class HttpsClientResponse
    {
        public int Code { get; set; }
        public string ContentString { get; set; }
    }

    /// <summary>
    /// Synchronous HTTPS client. Dispatch may run on several threads at once; Abort cancels every
    /// Dispatch under way, and later Dispatch calls work again.
    /// </summary>
    public class HttpsClient : IDisposable
    {
        private readonly object sync = new object();
        private readonly HttpClient http;
        private CancellationTokenSource abortSource = new CancellationTokenSource();
        private bool disposed;

        public HttpsClient()
        {
            SocketsHttpHandler handler = new SocketsHttpHandler();
            handler.SslOptions.RemoteCertificateValidationCallback =
                (sender, certificate, chain, errors) =>
                    !HostVerification || !PeerVerification || errors == SslPolicyErrors.None;
            http = new HttpClient(handler, true);
            http.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
            Timeout = 60;
        }

        /// <summary>When this or PeerVerification is false, any server certificate is accepted.</summary>
        public bool HostVerification { get; set; }

        public bool PeerVerification { get; set; }

        /// <summary>When false, requests never time out.</summary>
        public bool TimeoutEnabled { get; set; }

        /// <summary>Request timeout in seconds, used only when TimeoutEnabled is true.</summary>
        public int Timeout { get; set; }

        public string UserAgent { get; set; }

        public HttpsClientResponse Dispatch(HttpsClientRequest request)
        {
            if (request == null || request.Url == null || string.IsNullOrEmpty(request.Url.ToString()))
            {
                throw new ArgumentException("HTTPS request has no URL");
            }
            CancellationToken abortToken;
            lock (sync)
            {
                if (disposed)
                {
                    throw new Exception("HTTPS client has been disposed");
                }
                abortToken = abortSource.Token;
            }

            string url = request.Url.ToString();
            using (HttpRequestMessage message = BuildMessage(request, url))
            using (CancellationTokenSource linked = CancellationTokenSource.CreateLinkedTokenSource(abortToken))
            {
                bool timed = TimeoutEnabled && Timeout > 0;
                if (timed)
                {
                    linked.CancelAfter(TimeSpan.FromSeconds(Timeout));
                }
                // Every failure is rethrown as a plain Exception carrying the URL, where the
                // Crestron client throws HttpsException.
                try
                {
                    using (HttpResponseMessage response = http.Send(message, HttpCompletionOption.ResponseContentRead, linked.Token))
                    {
                        HttpsClientResponse result = new HttpsClientResponse();
                        result.Code = (int)response.StatusCode;
                        result.ContentString = response.Content.ReadAsStringAsync(linked.Token).GetAwaiter().GetResult();
                        return result;
                    }
                }
                catch (Exception e) when (abortToken.IsCancellationRequested)
                {
                    throw new Exception("HTTPS request to " + url + " was aborted", e);
                }
                catch (Exception e) when (timed && linked.IsCancellationRequested)
                {
                    throw new Exception("HTTPS request to " + url + " timed out after " + Timeout + " s", e);
                }
                catch (Exception e)
                {
                    throw new Exception("HTTPS request to " + url + " failed: " + e.GetBaseException().Message, e);
                }
            }
        }

        private HttpRequestMessage BuildMessage(HttpsClientRequest request, string url)
        {
            HttpMethod method;
            switch (request.RequestType)
            {
                case RequestType.Post: method = HttpMethod.Post; break;
                case RequestType.Put: method = HttpMethod.Put; break;
                default: method = HttpMethod.Get; break;
            }
            HttpRequestMessage message = new HttpRequestMessage(method, url);
            if (request.ContentString != null)
            {
                message.Content = new StringContent(request.ContentString, Encoding.UTF8, "application/json");
            }
            if (!string.IsNullOrEmpty(UserAgent))
            {
                message.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
            }
            foreach (HttpsHeader header in request.Header.Items)
            {
                message.Headers.TryAddWithoutValidation(header.Name, header.Value);
            }
            return message;
        }

        /// <summary>Ends every request under way on this client; later Dispatch calls still work.</summary>
        public void Abort()
        {
            CancellationTokenSource old;
            lock (sync)
            {
                if (disposed)
                {
                    return;
                }
                old = abortSource;
                abortSource = new CancellationTokenSource();
            }
            // The old source is not disposed: a Dispatch may still be linking to its token.
            old.Cancel();
        }

        public void Dispose()
        {
            CancellationTokenSource old;
            lock (sync)
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;
                old = abortSource;
            }
            old.Cancel();
            http.Dispose();
        }
    }
}
