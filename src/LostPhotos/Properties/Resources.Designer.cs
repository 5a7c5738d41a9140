namespace LostPhotos.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LostPhotos.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LostPhotos.
        /// </summary>
        public static string AlertCaption {
            get {
                return ResourceManager.GetString("AlertCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create working directory. LostPhotos will close.
        /// </summary>
        public static string CannotCreateWorkingDirectory {
            get {
                return ResourceManager.GetString("CannotCreateWorkingDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Characters remaining:.
        /// </summary>
        public static string CharactersRemaining {
            get {
                return ResourceManager.GetString("CharactersRemaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The program only downloads email sent after: {0}
        ///Email address used last time: {1}..
        /// </summary>
        public static string checkAfterDate {
            get {
                return ResourceManager.GetString("checkAfterDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The program only downloads email sent after: {0}
        ///Email address used last time: {1}
        ///NOTE: Complete reset will remove any note of photos you have already downloaded..
        /// </summary>
        public static string checkAfterDateHint {
            get {
                return ResourceManager.GetString("checkAfterDateHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking Logon Credentials.
        /// </summary>
        public static string CheckCredentials {
            get {
                return ResourceManager.GetString("CheckCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking Emails.
        /// </summary>
        public static string CheckingEmails {
            get {
                return ResourceManager.GetString("CheckingEmails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication Error. Please check internet connection.
        /// </summary>
        public static string CommunticationError {
            get {
                return ResourceManager.GetString("CommunticationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not connect to mail server.
        /// </summary>
        public static string ConnectEmailFailed {
            get {
                return ResourceManager.GetString("ConnectEmailFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect Imap server failed.
        /// </summary>
        public static string ConnectImapFailed {
            get {
                return ResourceManager.GetString("ConnectImapFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to Mail Server.
        /// </summary>
        public static string ConnectingEmailServer {
            get {
                return ResourceManager.GetString("ConnectingEmailServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to Facebook.
        /// </summary>
        public static string ConnectingtoFaceBook {
            get {
                return ResourceManager.GetString("ConnectingtoFaceBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to Twitter.
        /// </summary>
        public static string ConnectingTwitter {
            get {
                return ResourceManager.GetString("ConnectingTwitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection Error..
        /// </summary>
        public static string ConnectionError {
            get {
                return ResourceManager.GetString("ConnectionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test connect success.
        /// </summary>
        public static string ConnectSuccess {
            get {
                return ResourceManager.GetString("ConnectSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating LostPhotos album.
        /// </summary>
        public static string CreatingAlbum {
            get {
                return ResourceManager.GetString("CreatingAlbum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Photo.
        /// </summary>
        public static string EmailPhoto {
            get {
                return ResourceManager.GetString("EmailPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caption.
        /// </summary>
        public static string EnterYourPhotoDescription {
            get {
                return ResourceManager.GetString("EnterYourPhotoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status Update.
        /// </summary>
        public static string EnterYourTweet {
            get {
                return ResourceManager.GetString("EnterYourTweet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Uploading....
        /// </summary>
        public static string ErrorUploadPhoto {
            get {
                return ResourceManager.GetString("ErrorUploadPhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of {1}.
        /// </summary>
        public static string FindMyPhotos {
            get {
                return ResourceManager.GetString("FindMyPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished.
        /// </summary>
        public static string Finished {
            get {
                return ResourceManager.GetString("Finished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Found {0} images.
        /// </summary>
        public static string FoundImages {
            get {
                return ResourceManager.GetString("FoundImages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized system.drawing.bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap Frame {
            get {
                object obj = ResourceManager.GetObject("Frame", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized system.drawing.bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap FrameHover {
            get {
                object obj = ResourceManager.GetObject("FrameHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized system.drawing.bitmap similar to (Bitmap).
        /// </summary>
        public static System.Drawing.Bitmap FrameSel {
            get {
                object obj = ResourceManager.GetObject("FrameSel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not get the list of folder. Please check and try again..
        /// </summary>
        public static string GetListFilesError {
            get {
                return ResourceManager.GetString("GetListFilesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting the list of albums.
        /// </summary>
        public static string GetListofAlbums {
            get {
                return ResourceManager.GetString("GetListofAlbums", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting list of folders..
        /// </summary>
        public static string GettingListFolders {
            get {
                return ResourceManager.GetString("GettingListFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide Options.
        /// </summary>
        public static string HideOptions {
            get {
                return ResourceManager.GetString("HideOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LostPhotos requires higher internet bandwidth to operate.
        ///
        ///Please contact your ISP to get this functionality turned on..
        /// </summary>
        public static string HighBandwidth {
            get {
                return ResourceManager.GetString("HighBandwidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LostPhotos requires higher internet bandwidth to operate. Please contact your ISP to get this functionality turned on..
        /// </summary>
        public static string HighBandwidthShort {
            get {
                return ResourceManager.GetString("HighBandwidthShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to What does it do?.
        /// </summary>
        public static string HintRow1 {
            get {
                return ResourceManager.GetString("HintRow1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LostPhotos will look through your email account for any photo
        ///attachments. You can then selectively choose which photos to upload to
        ///Facebook or Twitter.
        ///
        ///All photos found during this search are saved to your computer..
        /// </summary>
        public static string HintRow2 {
            get {
                return ResourceManager.GetString("HintRow2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore .gif Files.
        /// </summary>
        public static string ignoreGif {
            get {
                return ResourceManager.GetString("ignoreGif", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files with .gif extension are usually logos or advertising emails and are not actually a photo. Select this option if you do not want to include those files in your search..
        /// </summary>
        public static string ignoreGifHint {
            get {
                return ResourceManager.GetString("ignoreGifHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore Files Less than 8KB.
        /// </summary>
        public static string ignoreLess8K {
            get {
                return ResourceManager.GetString("ignoreLess8K", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Small files are usually logos or advertising emails attached with emails. Have a check and select this option if you do not want small file sizes..
        /// </summary>
        public static string ignoreLess8KHint {
            get {
                return ResourceManager.GetString("ignoreLess8KHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finished. Files found: {0}.
        /// </summary>
        public static string ListFilesGotSuccess {
            get {
                return ResourceManager.GetString("ListFilesGotSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging In.
        /// </summary>
        public static string LoggingIn {
            get {
                return ResourceManager.GetString("LoggingIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login to twitter.
        /// </summary>
        public static string LoginTwitter {
            get {
                return ResourceManager.GetString("LoginTwitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status: PAUSED.
        /// </summary>
        public static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Photo successfully uploaded.
        /// </summary>
        public static string PhotoSuccessfullyUploaded {
            get {
                return ResourceManager.GetString("PhotoSuccessfullyUploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Photo upload cancelled.
        /// </summary>
        public static string PhotoUploadCancel {
            get {
                return ResourceManager.GetString("PhotoUploadCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Facebook.
        /// </summary>
        public static string PostFaceBook {
            get {
                return ResourceManager.GetString("PostFaceBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Twitter.
        /// </summary>
        public static string PostTwitter {
            get {
                return ResourceManager.GetString("PostTwitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re-Connect Imap failed.
        /// </summary>
        public static string ReConnectImapFailed {
            get {
                return ResourceManager.GetString("ReConnectImapFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume.
        /// </summary>
        public static string Resume {
            get {
                return ResourceManager.GetString("Resume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emails processed:: {0}.
        /// </summary>
        public static string SearchedEmails {
            get {
                return ResourceManager.GetString("SearchedEmails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Emails processed:: {0} (No valid folders found).
        /// </summary>
        public static string SearchedEmailsNoFolder {
            get {
                return ResourceManager.GetString("SearchedEmailsNoFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scanning emails for photo attachments.
        /// </summary>
        public static string SearchingPhotos {
            get {
                return ResourceManager.GetString("SearchingPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show in Explorer.
        /// </summary>
        public static string ShowInExplorer {
            get {
                return ResourceManager.GetString("ShowInExplorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complete Reset.
        /// </summary>
        public static string StartOver {
            get {
                return ResourceManager.GetString("StartOver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string StartOverCancel {
            get {
                return ResourceManager.GetString("StartOverCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Over.
        /// </summary>
        public static string StartOverCaption {
            get {
                return ResourceManager.GetString("StartOverCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting over will: Clear the recorded email date, reset photo upload status, and delete all downloaded photos on your dekstop. 
        ///Do you really want to start over??.
        /// </summary>
        public static string StartOverConfirm {
            get {
                return ResourceManager.GetString("StartOverConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        public static string StartOverOK {
            get {
                return ResourceManager.GetString("StartOverOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping. Please wait..
        /// </summary>
        public static string StoppingProcess {
            get {
                return ResourceManager.GetString("StoppingProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tag Friends.
        /// </summary>
        public static string TagYourFriends {
            get {
                return ResourceManager.GetString("TagYourFriends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tweet.
        /// </summary>
        public static string Tweet {
            get {
                return ResourceManager.GetString("Tweet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .. [unknown Error occured, retrying]..
        /// </summary>
        public static string UnknowError {
            get {
                return ResourceManager.GetString("UnknowError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading to Facebook.
        /// </summary>
        public static string UploadingPhotoFaceBook {
            get {
                return ResourceManager.GetString("UploadingPhotoFaceBook", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uploading to Twitter.
        /// </summary>
        public static string UploadingTwitter {
            get {
                return ResourceManager.GetString("UploadingTwitter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Folder Fail..
        /// </summary>
        public static string ViewDirectoryFailed {
            get {
                return ResourceManager.GetString("ViewDirectoryFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Downloaded Photos.
        /// </summary>
        public static string ViewDownloadedPhotos {
            get {
                return ResourceManager.GetString("ViewDownloadedPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email address (e.g. myname@gmail.com).
        /// </summary>
        public static string YourEmailAddress {
            get {
                return ResourceManager.GetString("YourEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string YourPassword {
            get {
                return ResourceManager.GetString("YourPassword", resourceCulture);
            }
        }
    }
}
