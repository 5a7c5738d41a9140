// Stand-in for Facebook's client library, which no registry serves, and for Facebook's sign-in
// and photo service, which can't be reached here. Login succeeds at once; albums are folders and
// photos are copies in them, under a "Facebook" folder in the temp path, and a photo's link is
// the URI of its stored copy.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Facebook
{
    public class Session
    {
        public event AsyncCompletedEventHandler LoginCompleted;

        public bool LoggedIn { get; private set; }

        public void Login()
        {
            LoggedIn = true;
            if (LoginCompleted != null) LoginCompleted(this, new AsyncCompletedEventArgs(null, false, null));
        }
    }

    public class Album
    {
        internal Album(string folder)
        {
            Folder = folder;
        }

        internal string Folder { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(Folder); }
        }
    }

    public class Photo
    {
        public string Link { get; internal set; }
    }

    public class Api
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "Facebook");

        public Api()
        {
            Session = new Session();
        }

        public Session Session { get; private set; }

        public IList<Album> GetAlbums()
        {
            CheckLoggedIn();
            Directory.CreateDirectory(Root);
            return Directory.GetDirectories(Root).Select(d => new Album(d)).ToList();
        }

        public Album CreateAlbum(string name)
        {
            CheckLoggedIn();
            var album = new Album(Path.Combine(Root, name));
            Directory.CreateDirectory(album.Folder);
            return album;
        }

        /// <summary>
        /// Stores a copy of the photo in the album, its caption beside it.
        /// </summary>
        public Photo UploadPhoto(Album album, string path, string contentType, string caption)
        {
            CheckLoggedIn();
            if (contentType == null || !contentType.StartsWith("image/"))
                throw new ArgumentException("Only images can be uploaded, not " + contentType, "contentType");
            var copy = Path.Combine(album.Folder, Guid.NewGuid().ToString("N") + Path.GetExtension(path));
            File.Copy(path, copy);
            File.WriteAllText(copy + ".caption", caption ?? "");
            return new Photo { Link = new Uri(copy).AbsoluteUri };
        }

        private void CheckLoggedIn()
        {
            if (!Session.LoggedIn) throw new InvalidOperationException("Not logged in");
        }
    }
}
