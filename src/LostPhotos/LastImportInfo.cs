/*
 * Stores the email address used for the last import in a file under the working directory and
 * reads it back as a localized hint, using the file's last write time as the import date.
 */
using System;
using System.IO;
using LostPhotos.Properties;
using log4net;

namespace LostPhotos
{
    public static class LastImportInfo
    {
        private static readonly string LastImportFileName = Path.Combine(ConstantsHelper.WorkingPath, "LastImport");
        private static readonly ILog Log = LogManager.GetLogger("MyLogger");

        /// <summary>
        /// Gets the last import information.
        /// </summary>
        /// <returns></returns>
        public static string GetInfo()
        {
            try
            {
                if (File.Exists(LastImportFileName))
                {
                    var info = new FileInfo(LastImportFileName);
                    var email = File.ReadAllText(LastImportFileName);
                    // The date comes from the file's last write time, so each SetInfo call moves
                    // it; {0} gets the short date and {1} the stored address.
                    return string.Format(Resources.checkAfterDateHint,info.LastWriteTime.ToShortDateString(),email);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            // A missing file and a read failure both give an empty string; only the failure is
            // logged.
            return "";
        }

        /// <summary>
        /// Sets the information.
        /// </summary>
        /// <param name="email">The email.</param>
        public static void SetInfo(string email)
        {
            try
            {
                // The working directory is created first because WriteAllText does not create
                // missing folders.
                if (!Directory.Exists(ConstantsHelper.WorkingPath)) Directory.CreateDirectory(ConstantsHelper.WorkingPath);
                File.WriteAllText(LastImportFileName, email);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
