using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MailKit;
using MimeKit;
using Xunit;

namespace LostPhotos.Tests
{
    public class ImapConnectTests : IClassFixture<DovecotServer>
    {
        private static readonly byte[] Jpeg = Bytes(20000, 1);
        private static readonly byte[] Png = Bytes(30000, 2);
        private static readonly byte[] Small = Bytes(1000, 3);
        private static readonly byte[] Old = Bytes(20000, 4);
        private static readonly byte[] Gif = Bytes(20000, 5);
        private static readonly DateTime CheckAfter = new DateTime(2025, 1, 1);

        private static bool _filled;
        private readonly DovecotServer _server;

        public ImapConnectTests(DovecotServer server)
        {
            _server = server;
            lock (server)
            {
                if (_filled) return;
                _filled = true;
                using (var client = server.Login("found@test"))
                {
                    client.Inbox.Append(Message(DateTime.Now, Attachment("photo.jpg", "image/jpeg", Jpeg), Attachment("notes.txt", "text/plain", Png)));
                    var trips = client.GetFolder(client.PersonalNamespaces[0]).Create("Trips", true);
                    // Sent with no image type: the file name tells it is a photo.
                    trips.Append(Message(DateTime.Now, Attachment("beach.png", "application/octet-stream", Png)));
                }
                using (var client = server.Login("filters@test"))
                {
                    client.Inbox.Append(Message(DateTime.Now, Attachment("anim.gif", "image/gif", Gif), Attachment("logo.jpg", "image/jpeg", Small), Attachment("new.jpg", "image/jpeg", Jpeg)));
                    client.Inbox.Append(Message(new DateTime(2020, 1, 1), Attachment("old.jpg", "image/jpeg", Old)));
                }
            }
        }

        private class Search
        {
            public readonly List<string> Paths = new List<string>();
            public readonly List<int> Totals = new List<int>();
            public readonly List<int> Errors = new List<int>();
            public readonly List<string> Events = new List<string>();
            public int MailBoxes;
        }

        private Search Run(string directory, string user, int port, string password, bool newFind,
                           bool ignoreLess8K = false, bool ignoreGif = false, bool checkAfterDate = false)
        {
            var search = new Search();
            var imap = new ImapConnect();
            imap.OnPhotoFind += (path, total) => { search.Paths.Add(path); search.Totals.Add(total); };
            imap.OnError += (code, message) => search.Errors.Add(code);
            imap.OnStart += name => search.Events.Add("start " + name);
            imap.OnFinish += name => search.Events.Add("finish " + name);
            imap.OnProcess += (progress, maximum, folder, mailBox, count) => search.MailBoxes = count;
            imap.SearchImages(directory, "127.0.0.1", port, user, password, newFind, ignoreLess8K, ignoreGif, checkAfterDate, CheckAfter);
            return search;
        }

        [Fact]
        public void PhotosOfEveryFolderAreSavedWithTheRunningTotal()
        {
            var directory = NewDirectory();
            var search = Run(directory, "found@test", _server.Port, DovecotServer.Password, true);

            Assert.Equal(new[] { "start found@test", "finish found@test" }, search.Events);
            Assert.Equal(2, search.MailBoxes);
            Assert.Equal(2, search.Paths.Count);
            Assert.Equal(Jpeg.Length + Png.Length, search.Totals.Last());
            Assert.Equal(Jpeg, File.ReadAllBytes(search.Paths.Single(p => p.EndsWith(".jpg"))));
            Assert.Equal(Png, File.ReadAllBytes(search.Paths.Single(p => p.EndsWith(".png"))));
            Assert.Equal(search.Paths.OrderBy(p => p), Directory.GetFiles(directory).OrderBy(p => p));
        }

        [Fact]
        public void ASearchThatIsNotNewReusesTheSavedPhotosAndANewOneStartsOver()
        {
            var directory = NewDirectory();
            var first = Run(directory, "found@test", _server.Port, DovecotServer.Password, true);
            foreach (var path in first.Paths) File.WriteAllText(path, "kept");
            File.WriteAllText(Path.Combine(directory, "stray.jpg"), "stray");

            var resumed = Run(directory, "found@test", _server.Port, DovecotServer.Password, false);
            Assert.Equal(first.Paths, resumed.Paths);
            Assert.Equal(new[] { 0, 0 }, resumed.Totals);
            Assert.All(resumed.Paths, path => Assert.Equal("kept", File.ReadAllText(path)));

            var again = Run(directory, "found@test", _server.Port, DovecotServer.Password, true);
            Assert.Equal(first.Paths, again.Paths);
            Assert.Equal(Jpeg.Length + Png.Length, again.Totals.Last());
            Assert.False(File.Exists(Path.Combine(directory, "stray.jpg")));
        }

        [Fact]
        public void ALostConnectionIsMadeAgainAndTheSearchGoesOn()
        {
            var search = new Search();
            var imap = new ImapConnect();
            // The server goes down after the first photo; it is back once the first reconnect has
            // failed with error 6.
            imap.OnPhotoFind += (path, total) => { if (search.Paths.Count == 0) _server.Stop(); search.Paths.Add(path); };
            imap.OnError += (code, message) => { if (search.Errors.Count == 0) _server.Start(); search.Errors.Add(code); };
            imap.SearchImages(NewDirectory(), "127.0.0.1", _server.Port, "found@test", DovecotServer.Password, true, false, false, false, CheckAfter);

            Assert.Equal(new[] { ErrorHelper.ReConnectImapFailed }, search.Errors);
            Assert.Equal(2, search.Paths.Count);
        }

        [Fact]
        public void GifsSmallImagesAndOldMailAreSkippedWhenAsked()
        {
            var search = Run(NewDirectory(), "filters@test", _server.Port, DovecotServer.Password, true, true, true, true);

            Assert.Equal(Jpeg, File.ReadAllBytes(Assert.Single(search.Paths)));
        }

        [Fact]
        public void AWrongPasswordGivesError1AndAClosedPortError2()
        {
            var refused = Run(NewDirectory(), "found@test", _server.Port, "wrong", true);
            Assert.Equal(new[] { ErrorHelper.ConnectImapFailed }, refused.Errors);
            Assert.Empty(refused.Events);

            var unreachable = Run(NewDirectory(), "found@test", DovecotServer.FreePort(), DovecotServer.Password, true);
            Assert.Equal(new[] { ErrorHelper.ConnectEmailFailed }, unreachable.Errors);
            Assert.Empty(unreachable.Events);
        }

        private static string NewDirectory()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "me@test");
        }

        private static byte[] Bytes(int length, int seed)
        {
            var bytes = new byte[length];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        private static MimePart Attachment(string fileName, string contentType, byte[] content)
        {
            return new MimePart(ContentType.Parse(contentType))
                       {
                           Content = new MimeContent(new MemoryStream(content)),
                           ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                           ContentTransferEncoding = ContentEncoding.Base64,
                           FileName = fileName
                       };
        }

        private static IAppendRequest Message(DateTime delivered, params MimePart[] attachments)
        {
            var body = new Multipart("mixed") { new TextPart("plain") { Text = "Photos attached." } };
            foreach (var attachment in attachments) body.Add(attachment);
            var message = new MimeMessage { Subject = "Photos", Body = body };
            message.From.Add(new MailboxAddress("Sender", "sender@test"));
            return new AppendRequest(message, MessageFlags.None, new DateTimeOffset(delivered));
        }
    }
}
