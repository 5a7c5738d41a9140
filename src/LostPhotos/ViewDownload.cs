using System;
using System.IO;
using System.Threading;
using LostPhotos.Properties;

namespace LostPhotos
{
    public class ViewDownload
    {
        public event Action<int, string> OnError;
        public event Action<string> OnMessage;
        public event Action<int, int> OnProcess;
        public event Action<string> OnPhotoFind;
        public event Action<string> OnStart;
        public event Action<string> OnFinish;
        protected readonly log4net.ILog Log = log4net.LogManager.GetLogger("MyLogger");

        private readonly string _pathForSaveImages;
        public ViewDownload(string pathForSaveImages)
        {
            _pathForSaveImages = pathForSaveImages;
        }

        public void SearchImages(string userName)
        {
            Log.Debug(String.Format("Try get files: {0}", _pathForSaveImages));
            string[] files;
            try
            {
                files = Directory.GetFiles(_pathForSaveImages, "*.*", SearchOption.AllDirectories);
            }
            catch (Exception ex)
            {
                Log.Error("get files error", ex);
                if (OnError != null) OnError(ErrorHelper.ViewDirectoryFailed, ErrorHelper.GetMessage(ErrorHelper.ViewDirectoryFailed));
                return;
            }
            if (OnMessage != null) OnMessage(Resources.ListFilesGotSuccess);
            if (OnStart != null) OnStart(userName);
            if (OnProcess != null) OnProcess(0, files.Length);
            for (int i = 0; i < files.Length; i++)
            {
                if (OnProcess != null) OnProcess(i + 1, files.Length);
                if (MimeTypeHelper.GetMimeType(files[i]).Contains("image"))
                {
                    if (OnPhotoFind != null)
                    {
                        OnPhotoFind(Path.Combine(_pathForSaveImages, files[i]));
                        Thread.Sleep(5);
                    }
                }
            }
            if (OnFinish != null) OnFinish(userName);
        }
    }
}
