// Stand-in for the Diplo.Twitter library (Twitter OAuth sign-in and credential check), which no
// registry serves, and for Twitter's sign-in service, which can't be reached here. Sign-in
// succeeds at once: the authorisation URL is the callback URL carrying the request token and its
// verifier, as if the user had approved.
using System;
using System.Collections.Generic;
using System.Net;

namespace Diplo.Twitter
{
    /// <summary>
    /// The OAuth data of one user, as the program keeps it.
    /// </summary>
    public interface IOAuthData
    {
        string ConsumerKey { get; }
        string ConsumerSecret { get; }
        string ScreenName { get; set; }
        string Token { get; set; }
        string TokenSecret { get; set; }
        int? UserID { get; set; }
        bool Load(string id);
        void Save();
    }

    /// <summary>
    /// The answer to an access token request.
    /// </summary>
    public class OAuthAccessResponse
    {
        public HttpStatusCode StatusCode { get; internal set; }
        public string ScreenName { get; internal set; }
        public string Token { get; internal set; }
        public string TokenSecret { get; internal set; }
        public int? UserID { get; internal set; }
    }

    public class TwitterOAuth
    {
        // Request tokens handed out by this stand-in, with their verifiers.
        private static readonly Dictionary<string, string> Verifiers = new Dictionary<string, string>();

        private readonly string _consumerKey;
        private readonly string _consumerSecret;

        public TwitterOAuth(string consumerKey, string consumerSecret)
        {
            _consumerKey = consumerKey;
            _consumerSecret = consumerSecret;
        }

        public string CallBackUrl { get; set; }

        public string GetAuthenticationToken()
        {
            var token = Guid.NewGuid().ToString("N");
            lock (Verifiers) Verifiers[token] = Guid.NewGuid().ToString("N");
            return token;
        }

        public string GetAuthorisationUrl(string token)
        {
            string verifier;
            lock (Verifiers) verifier = Verifiers[token];
            return string.Format("{0}?oauth_token={1}&oauth_verifier={2}", CallBackUrl, Uri.EscapeDataString(token),
                                 Uri.EscapeDataString(verifier));
        }

        /// <summary>
        /// OK with access tokens made from the request token and verifier when the pair was
        /// handed out here; Unauthorized otherwise.
        /// </summary>
        public OAuthAccessResponse GetAccessResponse(string token, string verifier)
        {
            string expected = null;
            if (token != null)
                lock (Verifiers) Verifiers.TryGetValue(token, out expected);
            if (expected == null || expected != verifier)
                return new OAuthAccessResponse { StatusCode = HttpStatusCode.Unauthorized };
            var userId = Math.Abs(token.GetHashCode());
            return new OAuthAccessResponse
                       {
                           StatusCode = HttpStatusCode.OK,
                           ScreenName = "user" + userId,
                           Token = token + "-" + verifier,
                           TokenSecret = verifier + "-" + _consumerSecret,
                           UserID = userId
                       };
        }

        public void SaveValidatedDataFromResponse(IOAuthData data, OAuthAccessResponse response)
        {
            data.ScreenName = response.ScreenName;
            data.Token = response.Token;
            data.TokenSecret = response.TokenSecret;
            data.UserID = response.UserID;
            data.Save();
        }
    }

    public class TwitterPush
    {
        private readonly IOAuthData _data;

        public TwitterPush(IOAuthData data)
        {
            _data = data;
        }

        public bool CredentialsAreValid()
        {
            return !string.IsNullOrEmpty(_data.Token) && !string.IsNullOrEmpty(_data.TokenSecret);
        }
    }
}
