using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GalteMex.CSharpAPI;
using Xunit;

// One process-wide ApiClient session, and forms that share one message loop: run one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSharpAPI.Tests
{
    /// <summary>
    /// Reaches the program as it runs against the stand-ins: tests/run.sh starts the stand-in API
    /// Service on Server with Key and the sample directory file.
    /// </summary>
    static class Harness
    {
        internal const string Key = "00112233445566778899aabbccddeeff";
        internal const string Server = "localhost:8444";
        internal static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));

        internal static string WriteConfig(string servers = Server, string key = Key, string timeout = "10", string verbose = "false")
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<configuration><appSettings>" +
                $"<add key=\"ServerAddress\" value=\"{servers}\"/><add key=\"ClientKey\" value=\"{key}\"/>" +
                $"<add key=\"Timeout\" value=\"{timeout}\"/><add key=\"VerboseLogging\" value=\"{verbose}\"/>" +
                "</appSettings></configuration>");
            return path;
        }

        /// <summary>Loads a config as Initialize API does and starts without a session.</summary>
        internal static void UseService(string servers = Server, string key = Key)
        {
            Config.Parse(WriteConfig(servers, key));
            ApiClient.CurrentServer = 0;
            typeof(ApiClient).GetProperty("Session", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            APIWrapper.UserType = "raw";
        }

        internal static Form1 OpenForm(string directoryFile = "directory.txt")
        {
            Environment.SetEnvironmentVariable("GALTEMEX_DIRECTORY", Path.Combine(Stubs, directoryFile));
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Calls a private method of the form, such as a handler that the designer wires.</summary>
        internal static void Call(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        internal static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        internal static string Result(Form1 form)
        {
            return Get<TextBox>(form, "txtAPIResult").Text;
        }

        /// <summary>Pumps the message loop until the condition holds, for at most 20 seconds.</summary>
        internal static void PumpUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A new soft token of the stand-in: its serial and its Base32 secret.</summary>
        internal static string[] CreateToken()
        {
            string created = APIWrapper.CreateSoftToken("4", APIMethodType.Post);
            return new[] { Regex.Match(created, "\"tokenSerial\":\"([^\"]+)").Groups[1].Value, Regex.Match(created, "secret=([A-Z2-7]+)").Groups[1].Value };
        }

        /// <summary>The current TOTP code of a Base32 secret, from oathtool.</summary>
        internal static string Totp(string secret)
        {
            var start = new ProcessStartInfo("oathtool", "--totp -b " + secret) { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(start))
                return p.StandardOutput.ReadToEnd().Trim();
        }
    }
}
