/*
 * Hosts a browser for the Twitter OAuth sign-in and completes it when the browser reaches the
 * verifier page. The consumer key and secret come from the XML file passed to the constructor. The
 * token and verifier from the page's query string are exchanged for an access response. On HTTP
 * 200 the result goes to SaveValidatedDataFromResponse and DialogResult becomes true.
 */
using System.Windows;
using System.Windows.Navigation;
using Diplo.Twitter;
using log4net;

namespace LostPhotos
{
	/// <summary>
	/// Interaction logic for TwitterConnect.xaml
	/// </summary>
	public partial class TwitterConnect
	{
		protected readonly ILog Log = LogManager.GetLogger("MyLogger");
		private readonly string _xmlPath;

		public TwitterConnect(string xmlPath)
		{
			InitializeComponent();
			_xmlPath = xmlPath;
		}

		private void webBrowser1_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
		{

		}

		private void webBrowser1_RequestBringIntoView(object sender, System.Windows.RequestBringIntoViewEventArgs e)
		{

		}

		private void webBrowser1_LoadCompleted(object sender, NavigationEventArgs e)
		{
			// Other pages are ignored, which keeps the window open through the earlier sign-in
			// steps.
			if (e.Uri.LocalPath == "/OAuthVerifier.aspx")
			{
				IOAuthData oauthData = new OAuthXmlData();
				// If the file lacks a consumer key, no exchange happens and the window closes
				// without a result.
				if (oauthData.Load(_xmlPath))
				{
					try
					{
						var oauth = new TwitterOAuth(oauthData.ConsumerKey, oauthData.ConsumerSecret);
						var query = System.Web.HttpUtility.ParseQueryString(e.Uri.Query);
						var response = oauth.GetAccessResponse(query["oauth_token"], query["oauth_verifier"]);
						if (response.StatusCode == System.Net.HttpStatusCode.OK)
						{
							oauth.SaveValidatedDataFromResponse(oauthData, response);
							DialogResult = true;
						}
					}
					catch (System.Exception ex)
					{
						// Failures are only logged, and the window still closes below with
						// DialogResult unset.
						Log.Error(ex);
					}
				}
				Close();
			}
		}
	}
}
