using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MailKit.Net.Imap;

namespace LostPhotos.Tests
{
    /// <summary>
    /// A real IMAP server for the tests: Debian's Dovecot on 127.0.0.1, run with a config written
    /// to a temp folder, holding one mailbox for each of Users.
    /// </summary>
    public sealed class DovecotServer : IDisposable
    {
        public const string Password = "secret";
        public static readonly string[] Users = { "found@test", "filters@test" };

        public readonly int Port = FreePort();
        private readonly string _root = Path.Combine(Path.GetTempPath(), "dovecot-" + Guid.NewGuid().ToString("N"));
        private Process _dovecot;

        public DovecotServer()
        {
            Directory.CreateDirectory(Path.Combine(_root, "home"));
            File.WriteAllLines(Path.Combine(_root, "passwd"), Array.ConvertAll(Users, user => user + ":{PLAIN}" + Password));
            File.WriteAllText(Path.Combine(_root, "dovecot.conf"), string.Format(@"
protocols = imap
listen = 127.0.0.1
base_dir = {0}/run
state_dir = {0}/state
log_path = {0}/dovecot.log
ssl = no
disable_plaintext_auth = no
first_valid_uid = 1
mail_location = maildir:~/Maildir
passdb {{
  driver = passwd-file
  args = {0}/passwd
}}
userdb {{
  driver = static
  args = uid=dovecot gid=dovecot home={0}/home/%u
}}
service imap-login {{
  inet_listener imap {{
    address = 127.0.0.1
    port = {1}
  }}
  inet_listener imaps {{
    port = 0
  }}
}}
", _root, Port));
            Run("chmod", "755 " + _root);
            Run("chown", "dovecot:dovecot " + Path.Combine(_root, "home"));
            Start();
        }

        public void Start()
        {
            _dovecot = Process.Start(new ProcessStartInfo("dovecot", "-F -c " + Path.Combine(_root, "dovecot.conf")) { UseShellExecute = false });
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    Login(Users[0]).Dispose();
                    return;
                }
                catch (Exception) when (attempt < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public ImapClient Login(string user)
        {
            var client = new ImapClient();
            client.Connect("127.0.0.1", Port);
            client.Authenticate(user, Password);
            return client;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Run(string command, string arguments)
        {
            Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>
        /// Ends the server and with it every open connection.
        /// </summary>
        public void Stop()
        {
            // Sessions outlive their master process: they are ended first.
            Run("pkill", "-KILL -P " + _dovecot.Id);
            Run("kill", _dovecot.Id.ToString());
            _dovecot.WaitForExit(10000);
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(_root, true);
        }
    }
}
