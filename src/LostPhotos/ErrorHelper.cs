/*
 * Maps integer error codes to message strings from the project's resources: callers pass one of
 * the constants below to GetMessage and get the matching text back.
 */
namespace LostPhotos
{
    public static class ErrorHelper
    {
        public const int ConnectImapFailed = 1;
        public const int ReConnectImapFailed = 6;
        public const int ConnectEmailFailed = 2;
        public const int GetListFilesError = 3;
        public const int ErrorUploadPhoto = 4;
        public const int ViewDirectoryFailed = 5;
        public const int HighBandwidth = 7;
        public const int CommunticationError = 8;
        /// <summary>
        /// This code is 101, outside the 1 to 8 range of the others, but GetMessage maps it the
        /// same way.
        /// </summary>
        public const int ConnectionError = 101;
        public static string GetMessage(int codeError)
        {
            switch (codeError)
            {
                case ConnectImapFailed:
                    return Properties.Resources.ConnectImapFailed;
                case ReConnectImapFailed:
                    return Properties.Resources.ReConnectImapFailed;
                case ConnectEmailFailed:
                    return Properties.Resources.ConnectEmailFailed;
                case GetListFilesError:
                    return Properties.Resources.GetListFilesError;
                case ErrorUploadPhoto:
                    return Properties.Resources.ErrorUploadPhoto;
                case ViewDirectoryFailed:
                    return Properties.Resources.ViewDirectoryFailed;
                case ConnectionError:
                    return Properties.Resources.ConnectionError;
                // This code returns the resource named HighBandwidthShort, not one named after the
                // constant.
                case HighBandwidth:
                    return Properties.Resources.HighBandwidthShort;
                case CommunticationError:
                    return Properties.Resources.CommunticationError;

            }
            // Any code without a case ends here and gets the generic unknown-error text, including
            // zero, negative numbers and unused values.
            return Properties.Resources.UnknowError;
        }
    }
}
