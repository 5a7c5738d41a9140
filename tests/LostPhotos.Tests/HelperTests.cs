using System;
using System.IO;
using System.Linq;
using Xunit;

namespace LostPhotos.Tests
{
    public class HelperTests
    {
        static HelperTests()
        {
            // Mono puts the desktop where XDG_DESKTOP_DIR says: the working path of these tests
            // is a new temp folder, not the user's desktop.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void ViewDownloadFindsTheImagesInSubfoldersAndAMissingFolderGivesError5()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "me@example.com"));
            foreach (var name in new[] { "a.JPG", "me@example.com/b.png", "me@example.com/b.png-thumb", "LastImport", "me_oauth.xml" })
                File.WriteAllText(Path.Combine(root, name), "x");
            var found = new System.Collections.Generic.List<string>();
            var view = new ViewDownload(root);
            view.OnPhotoFind += found.Add;
            view.SearchImages("");
            Assert.Equal(new[] { "a.JPG", "b.png" }, found.Select(Path.GetFileName).OrderBy(n => n));

            var errors = new System.Collections.Generic.List<int>();
            var missing = new ViewDownload(Path.Combine(root, "nobody"));
            missing.OnError += (code, message) => errors.Add(code);
            missing.SearchImages("nobody");
            Assert.Equal(new[] { ErrorHelper.ViewDirectoryFailed }, errors);
        }

        [Fact]
        public void LastImportInfoIsEmptyUntilSetThenShowsTheEmailAndDate()
        {
            Assert.Equal("", LastImportInfo.GetInfo());
            LastImportInfo.SetInfo("me@example.com");
            var info = LastImportInfo.GetInfo();
            Assert.Contains("me@example.com", info);
            Assert.Contains(DateTime.Now.ToShortDateString(), info);
        }

        [Fact]
        public void OAuthXmlDataSavesWhatItLoadedAndCannotSaveBeforeLoad()
        {
            Assert.Throws<InvalidOperationException>(() => new OAuthXmlData().Save());

            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<oauth><ConsumerKey>key</ConsumerKey><ConsumerSecret>secret</ConsumerSecret><UserID></UserID></oauth>");
            var data = new OAuthXmlData();
            Assert.True(data.Load(file));
            data.Token = "token";
            data.TokenSecret = "token secret";
            data.UserID = 42;
            data.Save();

            var loaded = new OAuthXmlData();
            Assert.True(loaded.Load(file));
            Assert.Equal(new object[] { "key", "secret", "token", "token secret", 42 },
                         new object[] { loaded.ConsumerKey, loaded.ConsumerSecret, loaded.Token, loaded.TokenSecret, loaded.UserID });
        }

        [Fact]
        public void ErrorHelperGivesTheTextOfAKnownCodeAndTheUnknownTextOtherwise()
        {
            Assert.Equal("Can not connect to mail server", ErrorHelper.GetMessage(ErrorHelper.ConnectEmailFailed));
            Assert.Equal(".. [unknown Error occured, retrying].", ErrorHelper.GetMessage(42));
        }

        [Fact]
        public void ImapServerComesFromTheMailDomain()
        {
            Assert.Equal("imap.mail.yahoo.com", ImapConnectionHelper.Server("me@Yahoo.co.uk"));
            Assert.Equal("imap.gmail.com", ImapConnectionHelper.Server("me@example.com"));
            Assert.Equal("", ImapConnectionHelper.Server("me.example.com"));
        }
    }
}
