using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LostPhotos.Properties;
using log4net;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;

namespace LostPhotos
{
    /// <summary>
    /// Searches every folder of an IMAP account for image attachments and saves them in one
    /// directory. Photos runs it on its search thread, pauses that thread on error 6 and aborts it
    /// to stop, so no handler here catches the abort.
    /// </summary>
    public class ImapConnect
    {
        private const int SmallImageBytes = 8 * 1024;
        private const int ReconnectDelay = 5000;

        public event Action<int, string> OnError;
        public event Action<string> OnMessage;
        public event Action<int, int, string, int, int> OnProcess;
        public event Action<string, int> OnPhotoFind;
        public event Action<string> OnStart;
        public event Action<string> OnFinish;
        protected readonly ILog Log = LogManager.GetLogger("MyLogger");

        private ImapClient _client;
        private string _server;
        private int _port;
        private string _userName;
        private string _password;
        private int _totalBytesDownloaded;

        public void SearchImages(string directory, string server, int port, string userName, string password, bool newFind,
                                 bool ignoreLess8K, bool ignoreGif, bool checkAfterDate, DateTime checkAfter)
        {
            _server = server;
            _port = port;
            _userName = userName;
            _password = password;
            _totalBytesDownloaded = 0;

            // A new find starts over: the photos of an earlier search are deleted.
            if (newFind && Directory.Exists(directory)) Directory.Delete(directory, true);
            Directory.CreateDirectory(directory);

            if (OnMessage != null) OnMessage(Resources.ConnectingEmailServer);
            using (_client = new ImapClient())
            {
                try
                {
                    _client.Connect(_server, _port);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    Error(ErrorHelper.ConnectEmailFailed, ex);
                    return;
                }
                try
                {
                    _client.Authenticate(_userName, _password);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    Error(ErrorHelper.ConnectImapFailed, ex);
                    return;
                }
                if (OnStart != null) OnStart(userName);

                if (OnMessage != null) OnMessage(Resources.GettingListFolders);
                List<string> folders;
                try
                {
                    folders = _client.GetFolders(_client.PersonalNamespaces[0])
                        .Where(f => !f.Attributes.HasFlag(FolderAttributes.NoSelect) && !f.Attributes.HasFlag(FolderAttributes.NonExistent))
                        .Select(f => f.FullName).ToList();
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    Error(ErrorHelper.GetListFilesError, ex);
                    return;
                }

                if (OnMessage != null) OnMessage(Resources.SearchingPhotos);
                var query = checkAfterDate ? SearchQuery.DeliveredAfter(checkAfter.Date) : SearchQuery.All;
                for (var i = 0; i < folders.Count; i++)
                {
                    SearchFolder(directory, folders[i], i + 1, folders.Count, query, ignoreLess8K, ignoreGif);
                }

                if (OnFinish != null) OnFinish(userName);
                _client.Disconnect(true);
            }
        }

        private void SearchFolder(string directory, string folderName, int mailBox, int countMailBoxs, SearchQuery query,
                                  bool ignoreLess8K, bool ignoreGif)
        {
            IList<IMessageSummary> messages;
            try
            {
                messages = WithConnection(folderName, folder => folder.Fetch(folder.Search(query), MessageSummaryItems.UniqueId | MessageSummaryItems.BodyStructure));
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                Log.Error(string.Format("Cannot search folder {0}", folderName), ex);
                return;
            }

            for (var i = 0; i < messages.Count; i++)
            {
                foreach (var part in messages[i].BodyParts.Where(p => IsImage(p) && !(ignoreGif && IsGif(p))))
                {
                    var path = Path.Combine(directory, PhotoFileName(folderName, messages[i].UniqueId, part));
                    try
                    {
                        if (!File.Exists(path))
                        {
                            var uid = messages[i].UniqueId;
                            var content = WithConnection(folderName, folder => Download(folder, uid, part));
                            if (ignoreLess8K && content.Length < SmallImageBytes) continue;
                            File.WriteAllBytes(path, content);
                            _totalBytesDownloaded += content.Length;
                        }
                        if (OnPhotoFind != null) OnPhotoFind(path, _totalBytesDownloaded);
                    }
                    catch (Exception ex) when (!(ex is ThreadAbortException))
                    {
                        Log.Error(string.Format("Cannot save {0}", path), ex);
                    }
                }
                if (OnProcess != null) OnProcess(i + 1, messages.Count, folderName, mailBox, countMailBoxs);
            }
        }

        private static byte[] Download(IMailFolder folder, UniqueId uid, BodyPartBasic part)
        {
            var entity = (MimePart)folder.GetBodyPart(uid, part);
            using (var stream = new MemoryStream())
            {
                entity.Content.DecodeTo(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Runs an action on the folder, opened for reading. A lost connection is made again and
        /// the action tried once more; while reconnecting fails, error 6 is raised and it is tried
        /// again after a pause.
        /// </summary>
        private T WithConnection<T>(string folderName, Func<IMailFolder, T> action)
        {
            while (true)
            {
                try
                {
                    var folder = _client.GetFolder(folderName);
                    if (!folder.IsOpen) folder.Open(FolderAccess.ReadOnly);
                    return action(folder);
                }
                catch (Exception ex) when (!(ex is ThreadAbortException) && !_client.IsConnected)
                {
                    Log.Error("Connection lost", ex);
                    Reconnect();
                }
            }
        }

        private void Reconnect()
        {
            while (true)
            {
                try
                {
                    if (_client.IsConnected) _client.Disconnect(false);
                    _client.Connect(_server, _port);
                    _client.Authenticate(_userName, _password);
                    return;
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    Error(ErrorHelper.ReConnectImapFailed, ex);
                    Thread.Sleep(ReconnectDelay);
                }
            }
        }

        private static bool IsImage(BodyPartBasic part)
        {
            return part.ContentType.IsMimeType("image", "*") || MimeTypeHelper.GetMimeType(part.FileName ?? "").StartsWith("image/");
        }

        private static bool IsGif(BodyPartBasic part)
        {
            return part.ContentType.IsMimeType("image", "gif") || MimeTypeHelper.GetMimeType(part.FileName ?? "") == "image/gif";
        }

        /// <summary>
        /// Made from the folder, the message UID and the part, so that a later search of the same
        /// account finds the same name. The extension is the attachment's own when it is an image
        /// one, else the image subtype, so View downloaded lists the file.
        /// </summary>
        private static string PhotoFileName(string folderName, UniqueId uid, BodyPartBasic part)
        {
            var extension = Path.GetExtension(part.FileName ?? "");
            if (!MimeTypeHelper.GetMimeType(extension).StartsWith("image/"))
                extension = "." + part.ContentType.MediaSubtype.ToLowerInvariant();
            var name = string.Format("{0}_{1}_{2}{3}", folderName, uid.Id, part.PartSpecifier, extension);
            return Path.GetInvalidFileNameChars().Aggregate(name, (current, c) => current.Replace(c, '_'));
        }

        private void Error(int code, Exception ex)
        {
            Log.Error(ErrorHelper.GetMessage(code), ex);
            if (OnError != null) OnError(code, ErrorHelper.GetMessage(code));
        }
    }
}
