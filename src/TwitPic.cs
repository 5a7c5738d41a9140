/*
 * Posts a photo with a status message to Twitter for a given user, reporting progress through the
 * OnProcess callback and the OnStart, OnFinish and OnError events. The public UploadPhoto loads
 * per-user OAuth data from a file, creating a skeleton file first if none exists, and checks the
 * stored credentials. If the check fails, it runs an interactive authorization dialog, reloads the
 * file and checks again. It calls the private overload only with valid credentials; that overload
 * sends a signed multipart request, and Callback reports the outcome. Any stage that cannot
 * continue ends through CancelProcess.
 */
using System;
using System.IO;
using Hammock;
using Hammock.Authentication.OAuth;
using Hammock.Web;
using LostPhotos;
using System.Text;
using System.Net;
using log4net;
using Diplo.Twitter;

public class TwitPic
{
    protected readonly ILog Log = LogManager.GetLogger("MyLogger");
    /// <summary>
    /// OnProcess delegate
    /// Y-Progress value
    /// X-total amount
    /// Message 
    /// </summary>
    public Action<int, int, String> OnProcess;

    /// <summary>
    /// OnError delegate
    /// </summary>
    public event Action<int, string, Exception> OnError;

    /// <summary>
    /// OnStart Delegate
    /// </summary>
    public event Action<string> OnStart;

    /// <summary>
    /// OnFinish Delegate
    /// </summary>
    public event Action<string> OnFinish;



    /// <summary>
    /// Writes a new OAuth XML document for the user with consumer key and secret elements and empty
    /// screen name, token, token secret and user id, overwriting any file at that path; UploadPhoto
    /// calls it only when the file is absent.
    /// </summary>
    private void CreateOAuthFile(string username)
    {
        StringBuilder sb = new StringBuilder(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>");
        sb.Append("<oauth>");
        sb.Append("<ConsumerKey>YOUR_CONSUMER_KEY</ConsumerKey>");
        sb.Append("<ConsumerSecret>YOUR_CONSUMER_SECRET</ConsumerSecret>");
        sb.Append("<ScreenName></ScreenName>");
        sb.Append("<Token></Token>");
        sb.Append("<TokenSecret></TokenSecret>");
        sb.Append("<UserID></UserID>");
        sb.Append("</oauth>");
        File.WriteAllText(ConstantsHelper.GetOauthFile(username), sb.ToString());

    }


    /// <summary>
    /// Main method for uploading photo
    /// </summary>
    /// <param name="username"></param>
    /// <param name="message"></param>
    /// <param name="filename"></param>
    /// <param name="contentType"></param>
    public void UploadPhoto(string username, string message, string filename, string contentType)
    {
        // Only an empty string falls back to PNG; a null content type is passed on unchanged.
        if (contentType == "") contentType = "image/png";

        if(OnStart != null)
        OnStart(LostPhotos.Properties.Resources.ConnectingTwitter);

        try
        {
            IOAuthData oauthData = new OAuthXmlData();

            if (!File.Exists(ConstantsHelper.GetOauthFile(username)))
                CreateOAuthFile(username);


            // A file that fails to load ends the upload as cancelled, not as an error.
            if (!oauthData.Load(ConstantsHelper.GetOauthFile(username)))
            {
                CancelProcess();
                return;
            }

            TwitterPush Push = new TwitterPush(oauthData);

            Log.Debug("CredentialsAreValid");

            // Stored tokens are tried first, so a user who has authorized before skips the browser
            // login.
            var valid = Push.CredentialsAreValid();
            if (valid)
            {
                Log.Debug("Credentials valid");
                if (OnProcess != null)
                    OnProcess(55, 100, LostPhotos.Properties.Resources.UploadingTwitter);
                UploadPhoto(message, filename, contentType, oauthData.Token,
               oauthData.TokenSecret, oauthData.ConsumerKey, oauthData.ConsumerSecret);
            }
            else
            {
                Log.Debug("Credentials not valid");
                // The request token and authorization URL are built from the consumer key and
                // secret alone; the user's tokens are read later from the OAuth file.
                var oAuth = new TwitterOAuth(oauthData.ConsumerKey, oauthData.ConsumerSecret);

                oAuth.CallBackUrl = "http://localhost/OAuthVerifier.aspx";
                var authenticationToken = oAuth.GetAuthenticationToken();
                var authorisationUrl = oAuth.GetAuthorisationUrl(authenticationToken);

                // The dialog gets the same file path that is reloaded once it closes.
                var auth = new TwitterConnect(ConstantsHelper.GetOauthFile(username));

                if (OnProcess != null)
                    OnProcess(25, 100, LostPhotos.Properties.Resources.LoginTwitter);

                Log.Debug("Login to twitter..");

                auth.webBrowser1.Navigate(authorisationUrl);
                // Only a true dialog result continues; false or null both cancel.
                if (auth.ShowDialog() == true)
                {
                    if (OnProcess != null)
                        OnProcess(40, 100, LostPhotos.Properties.Resources.CheckCredentials);
                    Log.Debug("Check credentials");

                    if (!oauthData.Load(ConstantsHelper.GetOauthFile(username)))
                    {
                        CancelProcess();
                        return;
                    }
                    Push = new TwitterPush(oauthData);
                    // A second failed check cancels instead of reopening the dialog, so each call
                    // attempts at most one login.
                    valid = Push.CredentialsAreValid();

                    if (!valid)
                    {
                        CancelProcess();
                        return;
                    }
                    if (OnProcess != null)
                        OnProcess(55, 100, LostPhotos.Properties.Resources.UploadingTwitter);

                    UploadPhoto(message, filename, contentType, oauthData.Token,
                       oauthData.TokenSecret, oauthData.ConsumerKey, oauthData.ConsumerSecret);
                }
                else
                {
                    CancelProcess();
                }

            }
        }
        catch (Exception ex)
        {
            // Exceptions from loading, authorization or the upload are reported as
            // ErrorUploadPhoto and not rethrown; OnFinish is not raised on this path.
            if (OnError != null)
                OnError(ErrorHelper.ErrorUploadPhoto, ErrorHelper.GetMessage(ErrorHelper.ErrorUploadPhoto), ex);
            Log.Error(ex);
        }
    }

    /// <summary>
    /// Used for flip UI and updating a status in UI 
    /// </summary>
    private void CancelProcess()
    {
        // Reports 100 of 100 with the cancelled message, then raises OnFinish with an empty
        // string, the same pair the success path raises with a different message.
        if (OnProcess != null)
            OnProcess(100, 100, LostPhotos.Properties.Resources.PhotoUploadCancel);
        if (OnFinish != null)
            OnFinish("");
    }
    /// <summary>
    /// Does the actual request to twitter, using the "update_with_media",
    /// interface.
    /// 
    /// NOTE: Because this is an asynchronous request, in this block I provide
    /// an Action function which will be fired once the server responds, and I
    /// can then process the web response provided back here.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="filename"></param>
    /// <param name="contentType"></param>
    private void UploadPhoto(string message, string filename, string contentType, string usrtoken, string usrsecret, string contoken, string consecret)
    {

        // The request is signed with HMAC-SHA1, and the OAuth parameters travel in the
        // Authorization header.
        var credentials = new OAuthCredentials
        {
            Type = OAuthType.ProtectedResource,
            SignatureMethod = OAuthSignatureMethod.HmacSha1,
            ParameterHandling = OAuthParameterHandling.HttpAuthorizationHeader,
            ConsumerKey = contoken,
            ConsumerSecret = consecret,
            Token = usrtoken,
            TokenSecret = usrsecret,
            Version = "1.0"
        };

        var client = new RestClient
        {
            Authority = "https://upload.twitter.com",
            Credentials = credentials,
            Method = WebMethod.Post,
            Encoding = Encoding.UTF8
        };
        // This turns off the Expect 100-continue handshake on the process-wide
        // ServicePointManager, so it also affects HttpWebRequest-based requests made later.
        System.Net.ServicePointManager.Expect100Continue = false;
        var request = new RestRequest
        {
            Credentials = credentials,
            Path = "/1/statuses/update_with_media.xml",
            Encoding = Encoding.UTF8
        };

        request.DecompressionMethods = DecompressionMethods.None;
        // An empty or null message is sent as a single dash so the status field is never blank.
        request.AddField("status", string.IsNullOrEmpty(message) ? "-" : message);
        // The file is sent under media[] with its bare file name; the full path is used only to
        // read it.
        request.AddFile("media[]", new FileInfo(filename).Name, filename, contentType);


        // Callback is handed to BeginRequest and reports the final outcome; progress 75 is
        // reported after the request starts, and EndRequest then waits on the handle for the
        // request to complete.
        var asyncHandle = client.BeginRequest(request, Callback);
        if (OnProcess != null)
            OnProcess(75, 100, LostPhotos.Properties.Resources.UploadingTwitter);
        client.EndRequest(asyncHandle);
    }


    public void Callback(RestRequest request, RestResponse response, object userState)
    {

        // Success is judged only by the absence of an InnerException; on success progress goes to
        // 100 and OnFinish fires, while on failure only OnError is raised.
        if (response.InnerException == null)
        {
            if (OnProcess != null)
                OnProcess(100, 100, LostPhotos.Properties.Resources.PhotoSuccessfullyUploaded);
            if (OnFinish != null)
                OnFinish("");
            Log.Debug("Photo successfully uploaded");
        }
        else
        {
            if (OnError != null)
                OnError(ErrorHelper.ErrorUploadPhoto, ErrorHelper.GetMessage(ErrorHelper.ErrorUploadPhoto), response.InnerException);
            Log.Error(response.InnerException);
        }

    }
}
