// Stand-in for the Hammock REST client, which no registry serves, and for Twitter's upload
// service, which can't be reached here: a request is "sent" by storing its form fields and a copy
// of its file in a folder under the temp path named from the client's Authority and the
// request's Path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Hammock.Authentication.OAuth;
using Hammock.Web;

namespace Hammock
{
    public delegate void RestCallback(RestRequest request, RestResponse response, object userState);

    public class RestResponse
    {
        public Exception InnerException { get; internal set; }
    }

    public class RestRequest
    {
        internal readonly List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        internal readonly List<string[]> Files = new List<string[]>();

        public OAuthCredentials Credentials { get; set; }
        public string Path { get; set; }
        public Encoding Encoding { get; set; }
        public DecompressionMethods DecompressionMethods { get; set; }

        public void AddField(string name, string value)
        {
            Fields.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddFile(string name, string fileName, string path, string contentType)
        {
            Files.Add(new[] { name, fileName, path, contentType });
        }
    }

    public class RestClient
    {
        public string Authority { get; set; }
        public OAuthCredentials Credentials { get; set; }
        public WebMethod Method { get; set; }
        public Encoding Encoding { get; set; }

        /// <summary>
        /// Sends the request on another thread and calls back with the response; its
        /// InnerException holds any failure.
        /// </summary>
        public IAsyncResult BeginRequest(RestRequest request, RestCallback callback)
        {
            return Task.Run(() =>
            {
                var response = new RestResponse();
                try
                {
                    Store(request);
                }
                catch (Exception ex)
                {
                    response.InnerException = ex;
                }
                callback(request, response, null);
                return response;
            });
        }

        public RestResponse EndRequest(IAsyncResult handle)
        {
            return ((Task<RestResponse>)handle).Result;
        }

        private void Store(RestRequest request)
        {
            var invalid = System.IO.Path.GetInvalidFileNameChars();
            var name = new string((Authority + request.Path).Select(c => invalid.Contains(c) || c == ':' ? '_' : c).ToArray());
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var encoding = request.Encoding ?? Encoding ?? Encoding.UTF8;
            File.WriteAllLines(System.IO.Path.Combine(folder, "fields.txt"),
                               request.Fields.Select(f => f.Key + "=" + f.Value), encoding);
            foreach (var file in request.Files)
                File.Copy(file[2], System.IO.Path.Combine(folder, file[1]));
        }
    }
}

namespace Hammock.Authentication.OAuth
{
    public enum OAuthType { ProtectedResource }

    public enum OAuthSignatureMethod { HmacSha1 }

    public enum OAuthParameterHandling { HttpAuthorizationHeader }

    public class OAuthCredentials
    {
        public OAuthType Type { get; set; }
        public OAuthSignatureMethod SignatureMethod { get; set; }
        public OAuthParameterHandling ParameterHandling { get; set; }
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public string Version { get; set; }
    }
}

namespace Hammock.Web
{
    public enum WebMethod { Post }
}
