namespace LostPhotos
{
    public static class ImapConnectionHelper
    {
        public static string Server(string username)
        {
            var parts = username.Split('@');
            if (parts.Length != 2) return "";
            var domainParts = parts[1].Split('.');
            if (domainParts.Length < 2) return "";
            switch (domainParts[0].ToLower())
            {
                case "yahoo":
                    return "imap.mail.yahoo.com";
                case "aol":
                    return "imap.aol.com";
                case "mac":
                    return "mail.mac.com";
                case "me":
                    return "mail.me.com";
                default:
                    return "imap.gmail.com";
            }
        }

        public static int Port(string username)
        {
            return 993;
        }
    }
}
