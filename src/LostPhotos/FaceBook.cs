using System;
using System.Linq;
using Facebook;
using log4net;

namespace LostPhotos
{
    /// <summary>
    /// Posts one photo to the user's "LostPhotos" album on Facebook. Connect logs in; the caller
    /// publishes when Api.Session raises LoginCompleted. Progress goes out through OnProcess as
    /// (value, 100, message), and the photo's link through OnFinish.
    /// </summary>
    public class FaceBook
    {
        private const string AlbumName = "LostPhotos";
        protected readonly ILog Log = LogManager.GetLogger("MyLogger");

        public event Action<int, string, Exception> OnError;
        public event Action<string> OnFinish;
        public event Action<string> OnStart;
        public event Action<int, int, string> OnProcess;

        public FaceBook()
        {
            Api = new Api();
        }

        public Api Api { get; private set; }

        public void Connect()
        {
            if (OnStart != null) OnStart(Properties.Resources.ConnectingtoFaceBook);
            try
            {
                Process(10, Properties.Resources.LoggingIn);
                Api.Session.Login();
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        public void PublishPhotos(string path, string contentType, string description)
        {
            try
            {
                Process(25, Properties.Resources.GetListofAlbums);
                var album = Api.GetAlbums().FirstOrDefault(a => a.Name == AlbumName);
                if (album == null)
                {
                    Process(40, Properties.Resources.CreatingAlbum);
                    album = Api.CreateAlbum(AlbumName);
                }
                Process(55, Properties.Resources.UploadingPhotoFaceBook);
                var photo = Api.UploadPhoto(album, path, contentType, description);
                Process(100, Properties.Resources.PhotoSuccessfullyUploaded);
                if (OnFinish != null) OnFinish(photo.Link);
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        private void Process(int value, string message)
        {
            if (OnProcess != null) OnProcess(value, 100, message);
        }

        private void Error(Exception ex)
        {
            if (OnError != null) OnError(ErrorHelper.ErrorUploadPhoto, ErrorHelper.GetMessage(ErrorHelper.ErrorUploadPhoto), ex);
            Log.Error(ex);
        }
    }
}
