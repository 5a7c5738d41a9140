// Replacement for the AppLimit.NetSparkle update checker, which no registry serves: reads the
// appcast (an RSS feed whose item enclosures carry sparkle:version and the download URL), and
// offers the newest version when it is newer than the running program.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AppLimit.NetSparkle
{
    public class Sparkle
    {
        private static readonly XNamespace SparkleNamespace = "http://www.andymatuschak.org/xml-namespaces/sparkle";
        private static readonly TimeSpan CheckInterval = TimeSpan.FromDays(1);

        private readonly string _appcastUrl;

        public Sparkle(string appcastUrl)
        {
            _appcastUrl = appcastUrl;
        }

        /// <summary>
        /// Checks in the background, at once when doInitialCheck is set, then once a day.
        /// forceInitialCheck has no further effect: no time of a last check is kept.
        /// </summary>
        public void StartLoop(bool doInitialCheck, bool forceInitialCheck)
        {
            new Thread(() =>
            {
                if (!doInitialCheck) Thread.Sleep(CheckInterval);
                while (true)
                {
                    try
                    {
                        CheckForUpdate();
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceWarning("Update check of {0} failed: {1}", _appcastUrl, ex.Message);
                    }
                    Thread.Sleep(CheckInterval);
                }
            }) { IsBackground = true }.Start();
        }

        private void CheckForUpdate()
        {
            var newest = XDocument.Load(_appcastUrl).Descendants("item").Elements("enclosure")
                .Where(e => e.Attribute(SparkleNamespace + "version") != null && e.Attribute("url") != null)
                .Select(e => new { Version = new Version((string)e.Attribute(SparkleNamespace + "version")), Url = (string)e.Attribute("url") })
                .OrderByDescending(e => e.Version)
                .FirstOrDefault();
            var running = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            if (newest == null || newest.Version <= running) return;
            var answer = MessageBox.Show(string.Format("Version {0} is available (you have {1}). Download it now?", newest.Version, running),
                                         "Update available", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (answer == DialogResult.Yes) Process.Start(newest.Url);
        }
    }
}
