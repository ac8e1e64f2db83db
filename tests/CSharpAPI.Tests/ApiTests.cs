/*
 * Drives every API operation end to end. Most tests call APIWrapper directly and check the JSON
 * text it returns, exactly or by a fragment. A few open Form1 and invoke its handlers by name,
 * then read what lands in its controls. xUnit builds a new ApiTests instance for each test, so the
 * constructor's UseService runs before every test. Several tests change static state shared with
 * the others: APIWrapper.UserType, the parsed Config and ApiClient's session.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using GalteMex.CSharpAPI;
using Xunit;
using static CSharpAPI.Tests.Harness;

namespace CSharpAPI.Tests
{
    /// <summary>Every API job through the program's own path to the stand-in API Service over HTTPS.</summary>
    public class ApiTests
    {
        private const APIMethodType Post = APIMethodType.Post;
        /// <summary>
        /// A fresh GUID per instance keeps tokens assigned in one test out of another test's user
        /// list. The non-ASCII letter means checks such as "assigned to " + user pass only if the
        /// name survives the request and comes back in the JSON unescaped.
        /// </summary>
        private readonly string user = "usér-" + Guid.NewGuid().ToString("N");

        public ApiTests()
        {
            UseService();
        }

        /// <summary>
        /// GetItemText gives the text the ListBox shows for each item, so the assertion compares
        /// what the user sees rather than the items' own objects.
        /// </summary>
        private static string[] Tokens(ListBox box)
        {
            return box.Items.Cast<object>().Select(i => box.GetItemText(i)).ToArray();
        }

        /// <summary>The window in Raw mode with the user named, after the token is assigned to that user.</summary>
        private Form1 OpenFormAsOwnerOf(string[] token)
        {
            // Assigning through the API before the window opens means the window's list and verify
            // actions find the token already owned. Raw mode then makes the name go out exactly as
            // typed.
            APIWrapper.Assign(user, token[0], Post);
            Form1 form = OpenForm();
            Get<RadioButton>(form, "radioButtonRaw").Checked = true;
            Get<TextBox>(form, "txtUsername").Text = user;
            return form;
        }

        [Fact]
        public void Get_api_version()
        {
            using (Form1 form = OpenForm())
            {
                Click(form, "btnGetVersion_Click");
                // Exact equality also pins the JSON layout: no spaces, with result ahead of
                // details.
                Assert.Equal("{\"result\":\"success\",\"details\":\"4.3.9.1\"}", Result(form));
            }
        }

        [Fact]
        public void List_user_tokens_fills_the_list()
        {
            // Throughout these tests token[0] is used as the serial and token[1] as the secret
            // handed to Totp.
            string[] token = CreateToken();
            using (Form1 form = OpenFormAsOwnerOf(token))
            {
                Click(form, "butListTokens_Click");
                Assert.Equal(new[] { "Soft token " + token[0].Substring(0, 8) }, Tokens(Get<ListBox>(form, "listboxTokens")));
            }
        }

        [Fact]
        public void List_unassigned_lists_the_hard_tokens()
        {
            using (Form1 form = OpenForm())
            {
                Click(form, "btnListUnassigned_Click");
                Assert.Equal(new[] { "Hard token 1", "Hard token 2" }, Tokens(Get<ListBox>(form, "listboxTokens")));
            }
        }

        [Fact]
        public void Create_token_fills_token_link_and_token()
        {
            using (Form1 form = OpenForm())
            {
                Click(form, "butCreateSoftToken_Click");
                string serial = Get<TextBox>(form, "txtTokenGUID").Text;
                Assert.True(Guid.TryParse(serial, out _));
                // The anchors allow nothing but the serial and the secret in the link. A 20-byte
                // secret is 160 bits, which is exactly 32 base-32 letters of 5 bits each.
                Assert.Matches("^otpauth://totp/" + serial + "\\?secret=[A-Z2-7]{32}$", Get<TextBox>(form, "txtTokenLink").Text);
            }
        }

        [Fact]
        public void Verify_otp_three_times()
        {
            string[] token = CreateToken();
            using (Form1 form = OpenFormAsOwnerOf(token))
            {
                Get<TextBox>(form, "txtOTP").Text = Totp(token[1]);
                // The same code is verified three times in one run.
                Get<NumericUpDown>(form, "cntVerifyCount").Value = 3;
                Click(form, "btnVerifyOtp_Click");
                TextBox completed = Get<TextBox>(form, "txtVerifyCompleted");
                // The count is filled in after the click returns, so the test waits for the text
                // to reach "3" before asserting. Afterwards the verify button must be enabled
                // again.
                PumpUntil(() => completed.Text == "3");
                Assert.Equal("3", completed.Text);
                Assert.True(Get<Button>(form, "btnVerifyOtp").Enabled);
            }
        }

        [Fact]
        public void Assign_and_unassign()
        {
            string[] token = CreateToken();
            // The calls use Post, Get, Put and Delete in turn, and every one succeeds. Assigning
            // the token to the same owner a second time also succeeds.
            Assert.Contains("assigned to " + user, APIWrapper.Assign(user, token[0], Post));
            Assert.Contains("assigned to " + user, APIWrapper.Assign(user, token[0], APIMethodType.Get));
            Assert.Contains(token[0], APIWrapper.List(user, APIMethodType.Get));
            Assert.Contains("\"success\"", APIWrapper.Unassign(token[0], APIMethodType.Put));
            Assert.DoesNotContain(token[0], APIWrapper.List(user, APIMethodType.Delete));
        }

        [Fact]
        public void Delete_token()
        {
            string[] token = CreateToken();
            Assert.Contains("\"success\"", APIWrapper.Delete(token[0], Post));
            // Once the token is deleted, its serial is unknown, and the exact error text repeats
            // that serial.
            Assert.Equal("{\"result\":\"error\",\"details\":\"Unknown token: " + token[0] + "\"}", APIWrapper.Assign(user, token[0], Post));
        }

        [Fact]
        public void Disabled_token_fails_verify_until_enabled()
        {
            string[] token = CreateToken();
            APIWrapper.Assign(user, token[0], Post);
            Assert.Contains("\"success\"", APIWrapper.Disable(token[0], Post));
            // The same correct code is refused while the token is disabled and accepted after
            // Enable, so the Enabled state is the only thing that changes between the two
            // verifies.
            Assert.Contains("\"error\"", APIWrapper.Verify(user, null, Totp(token[1]), Post));
            Assert.Contains("\"success\"", APIWrapper.Enable(token[0], Post));
            Assert.Contains("\"success\"", APIWrapper.Verify(user, null, Totp(token[1]), Post));
        }

        [Fact]
        public void Set_pin_goes_before_the_code_until_removed()
        {
            string[] token = CreateToken();
            APIWrapper.Assign(user, token[0], Post);
            Assert.Contains("PIN set", APIWrapper.SetPin(token[0], "4711", Post));
            // With a PIN set, the bare code fails and the PIN followed by the code passes. Setting
            // an empty PIN removes it, and the bare code passes again.
            Assert.Contains("\"error\"", APIWrapper.Verify(user, null, Totp(token[1]), Post));
            Assert.Contains("\"success\"", APIWrapper.Verify(user, null, "4711" + Totp(token[1]), Post));
            Assert.Contains("PIN removed", APIWrapper.SetPin(token[0], "", Post));
            Assert.Contains("\"success\"", APIWrapper.Verify(user, null, Totp(token[1]), Post));
        }

        [Fact]
        public void Verify_password_and_both()
        {
            // UserType "corp" puts the calls in AD mode, where "alice" is looked up in the
            // directory.
            APIWrapper.UserType = "corp";
            var trace = new StringWriter();
            // Trace output is captured during one Post and one Get verify, and the password must
            // not appear in it.
            Trace.Listeners.Add(new TextWriterTraceListener(trace, "test"));
            Assert.Contains("\"success\"", APIWrapper.Verify("alice", "Alice-pass1", null, Post));
            Assert.Contains("\"success\"", APIWrapper.Verify("alice", "Alice-pass1", null, APIMethodType.Get));
            Trace.Listeners.Remove("test");
            Assert.DoesNotContain("Alice-pass1", trace.ToString());
            Assert.Equal("{\"result\":\"error\",\"details\":\"Wrong password\"}", APIWrapper.Verify("alice", "wrong", null, Post));

            string[] token = CreateToken();
            APIWrapper.Assign("alice@corp.example", token[0], Post);
            Assert.Contains("\"success\"", APIWrapper.Verify("alice", "Alice-pass1", Totp(token[1]), Post));
            Assert.Contains("\"error\"", APIWrapper.Verify("alice", "wrong", Totp(token[1]), Post));
        }

        [Fact]
        public void Whoami_license_and_delete_unassigned()
        {
            Assert.Equal("{\"result\":\"success\",\"details\":\"CN=Sales,DC=corp,DC=example\"}", APIWrapper.WhoAmI(Post));
            Assert.Contains("No license is installed", APIWrapper.GetLicense(Post));

            string[] token = CreateToken();
            // At least the token just created is deleted. The count can be higher when other
            // unassigned soft tokens exist, which is why a pattern is used rather than a number.
            Assert.Matches("Deleted [1-9][0-9]* unassigned soft-tokens", APIWrapper.DeleteUnassigned(Post));
            // Enabling the deleted serial must now fail, while the hard tokens survive the
            // deletion.
            Assert.Contains("Unknown token", APIWrapper.Enable(token[0], Post));
            Assert.Contains("Hard token 1", APIWrapper.ListUnassignedHardtokens(Post));
        }

        [Fact]
        public void Close_session_then_a_call_renews_it()
        {
            // Session is a non-public static property, read by reflection so the session in use
            // before closing can be compared with the one after the next call.
            PropertyInfo session = typeof(ApiClient).GetProperty("Session", BindingFlags.NonPublic | BindingFlags.Static);
            APIWrapper.GetVersion(Post);
            object closed = session.GetValue(null);
            Assert.Contains("\"success\"", APIWrapper.CloseSession(Post));
            // The call after closing still succeeds and the session value differs, so a new
            // session was opened.
            Assert.Contains("4.3.9.1", APIWrapper.GetVersion(APIMethodType.Get));
            Assert.NotEqual(closed, session.GetValue(null));
        }

        [Fact]
        public void Fails_over_when_the_first_server_is_down_then_reloads_one_server()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves nothing
            // listening there, so the first server refuses connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int down = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            UseService("localhost:" + down + ", " + Server);
            Assert.Contains("4.3.9.1", APIWrapper.GetVersion(Post));
            // Index 1 is the second entry, so the call moved on from the dead server.
            Assert.Equal(1, ApiClient.CurrentServer);
            // A config with a single server is loaded while the current index is still 1, and the
            // call must still succeed.
            Config.Parse(WriteConfig());
            Assert.Contains("4.3.9.1", APIWrapper.GetVersion(Post));
        }

        [Fact]
        public void Wrong_client_key_is_named()
        {
            // The key has a valid length but the wrong value, so no session can be opened. The
            // failure comes back as the answer text, not as an exception.
            UseService(key: "ffeeddccbbaa99887766554433221100");
            Assert.Equal("NewSession failed. ClientKey is likely to be invalid.", APIWrapper.GetVersion(Post));
        }

        [Fact]
        public void Renewal_with_a_wrong_client_key_returns_the_message()
        {
            // A session is opened with the right key and then closed, and only after that is the
            // key changed, so the failure happens on renewal.
            APIWrapper.GetVersion(Post);
            APIWrapper.CloseSession(Post);
            Config.Parse(WriteConfig(key: "ffeeddccbbaa99887766554433221100"));
            Assert.Equal("NewSession failed. ClientKey is likely to be invalid.", APIWrapper.GetVersion(Post));
        }

        [Fact]
        public void Unknown_directory_user_is_forbidden()
        {
            APIWrapper.UserType = "corp";
            // In AD mode a user the directory lacks is answered with HTTP 403. The status comes
            // back as text starting with WebException.
            string answer = APIWrapper.List("nobody", Post);
            Assert.StartsWith("WebException", answer);
            Assert.Contains("403", answer);
        }

        [Fact]
        public void Query_values_are_escaped()
        {
            APIWrapper.UserType = "(none)";
            // The password holds + and &, which change meaning in a query string. Success with Get
            // therefore shows the values are encoded.
            Assert.Contains("\"success\"", APIWrapper.Verify("corp\\bob", "Bob+pass&2", null, APIMethodType.Get));
        }

        [Fact]
        public void Config_refuses_zero_timeout_and_half_bytes_of_key()
        {
            Assert.Equal("Invalid data for 'Timeout' configuration element. The valid range is 1 - 999.",
                         Assert.Throws<InvalidDataException>(() => Config.Parse(WriteConfig(timeout: "0"))).Message);
            Assert.Equal("The 'ClientKey' configuration element contains invalid data.",
                         Assert.Throws<InvalidDataException>(() => Config.Parse(WriteConfig(key: Key + "0"))).Message);
        }
    }
}
