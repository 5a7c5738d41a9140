using System;
using System.IO;

namespace LostPhotos
{
    /// <summary>
    /// Where the program keeps its files: a "LostPhotos" folder on the user's desktop, with one
    /// photo folder per e-mail account and the per-user Twitter OAuth files beside them.
    /// </summary>
    public static class ConstantsHelper
    {
        public static readonly string WorkingPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "LostPhotos");

        /// <summary>
        /// The photo folder of an account; for "" the working path itself.
        /// </summary>
        public static string GetImapDirectoryName(string userName)
        {
            return Path.Combine(WorkingPath, userName);
        }

        /// <summary>
        /// Kept outside the photo folder, so a new search, which deletes that folder, keeps the
        /// Twitter sign-in.
        /// </summary>
        public static string GetOauthFile(string userName)
        {
            return Path.Combine(WorkingPath, userName + "_oauth.xml");
        }
    }
}
