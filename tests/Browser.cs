/*
 * Runs headless Chromium on a URL and returns the DOM that Chromium prints after the page's
 * scripts have had up to ten seconds of virtual time.
 */
using System.Diagnostics;
using System.IO;

namespace Sites.Tests
{
    /// <summary>Headless Chromium: the DOM of a page after its scripts have run.</summary>
    public static class Browser
    {
        public static string DumpDom(string url)
        {
            // Each call gets a fresh, randomly named profile directory, so runs stay apart; the
            // directory is deleted once Chromium exits.
            string profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var chromium = Process.Start(new ProcessStartInfo("chromium",
                "--headless --no-sandbox --disable-gpu --disable-quic --no-first-run --disable-background-networking " +
                "--disable-component-update --disable-sync --virtual-time-budget=10000 --user-data-dir=" + profile + " --dump-dom " + url)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Stderr is drained and discarded so that a full error pipe cannot stall Chromium
            // while stdout is read to its end.
            chromium.ErrorDataReceived += (s, e) => { };
            chromium.BeginErrorReadLine();
            string dom = chromium.StandardOutput.ReadToEnd();
            chromium.WaitForExit();
            Directory.Delete(profile, true);
            return dom;
        }
    }
}
