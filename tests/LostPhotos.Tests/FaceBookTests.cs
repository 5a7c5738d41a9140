using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Facebook.Winforms.Components;
using Xunit;

namespace LostPhotos.Tests
{
    public class FaceBookTests
    {
        private static readonly string Photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");

        // Wired as PhotoDescriptionWindow wires it: the photo is published once the login completes.
        private static FaceBook Post(string path, List<string> links, List<int> errors)
        {
            var facebook = new FaceBook();
            facebook.Api.Session.LoginCompleted += (sender, e) => facebook.PublishPhotos(path, MimeTypeHelper.GetMimeType(path), "at the beach");
            facebook.OnFinish += links.Add;
            facebook.OnError += (code, message, ex) => errors.Add(code);
            facebook.Connect();
            return facebook;
        }

        [Fact]
        public void PhotosPostedTwiceLandInOneLostPhotosAlbum()
        {
            File.WriteAllText(Photo, "photo");
            var links = new List<string>();
            var errors = new List<int>();
            Post(Photo, links, errors);
            var facebook = Post(Photo, links, errors);

            Assert.Empty(errors);
            Assert.Equal(2, links.Distinct().Count());
            Assert.All(links, link => Assert.Equal("photo", File.ReadAllText(new Uri(link).LocalPath)));
            Assert.Single(facebook.Api.GetAlbums(), album => album.Name == "LostPhotos");
            Assert.All(links, link => Assert.Equal("LostPhotos", Path.GetFileName(Path.GetDirectoryName(new Uri(link).LocalPath))));
        }

        [Fact]
        public void AMissingPhotoGivesError4()
        {
            var links = new List<string>();
            var errors = new List<int>();
            Post(Photo + ".missing.jpg", links, errors);

            Assert.Equal(new[] { ErrorHelper.ErrorUploadPhoto }, errors);
            Assert.Empty(links);
        }

        [Fact]
        public void TheDesignerGivesOneActionListBoundToItsComponentEveryTime()
        {
            var component = new Component();
            var designer = new FacebookServiceDesigner();
            designer.Initialize(component);

            var lists = designer.ActionLists;
            Assert.Same(component, Assert.Single(lists.Cast<DesignerActionList>()).Component);
            Assert.Same(lists, designer.ActionLists);
        }
    }
}
