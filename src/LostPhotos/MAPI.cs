using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace LostPhotos
{
    /// <summary>
    /// Opens a new message in the user's mail program through Simple MAPI (mapi32.dll), with the
    /// added files attached. Windows only.
    /// </summary>
    public class MAPI
    {
        private const int MapiLogonUi = 0x00000001;
        private const int MapiDialog = 0x00000008;

        private readonly List<string> _attachments = new List<string>();

        public void AddAttachment(string path)
        {
            _attachments.Add(path);
        }

        /// <summary>
        /// Returns MAPISendMail's result: 0 for success, 1 when the user cancelled. The
        /// attachments are cleared, so the next message starts empty.
        /// </summary>
        public int SendMailPopup(string subject, string body)
        {
            var message = new MapiMessage { Subject = subject, NoteText = body };
            var size = Marshal.SizeOf(typeof(MapiFileDesc));
            message.FileCount = _attachments.Count;
            message.Files = _attachments.Count == 0 ? IntPtr.Zero : Marshal.AllocHGlobal(size * _attachments.Count);
            try
            {
                for (var i = 0; i < _attachments.Count; i++)
                {
                    var file = new MapiFileDesc { Position = -1, Path = _attachments[i], Name = Path.GetFileName(_attachments[i]) };
                    Marshal.StructureToPtr(file, new IntPtr(message.Files.ToInt64() + i * size), false);
                }
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
            }
            finally
            {
                for (var i = 0; i < _attachments.Count; i++)
                    Marshal.DestroyStructure(new IntPtr(message.Files.ToInt64() + i * size), typeof(MapiFileDesc));
                if (message.Files != IntPtr.Zero) Marshal.FreeHGlobal(message.Files);
                _attachments.Clear();
            }
        }

        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationId;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string Path;
            public string Name;
            public IntPtr FileType;
        }
    }
}
