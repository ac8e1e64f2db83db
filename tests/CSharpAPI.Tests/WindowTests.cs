/*
 * Checks Form1's own behaviour by setting its controls and invoking its handlers by name through
 * the Harness helpers. It covers the partition list and its Ctrl+C copy, the password check
 * against the directory, the mode radio buttons, the phone number key filter, and the config
 * checks that enable the actions. There is no constructor, so a test that needs a known config
 * parses one itself.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalteMex.CSharpAPI;
using Xunit;
using static CSharpAPI.Tests.Harness;

namespace CSharpAPI.Tests
{
    public class WindowTests
    {
        [Fact]
        public void Window_lists_the_directory_partitions_or_the_missing_directory()
        {
            var ctrlC = new KeyEventArgs(Keys.Control | Keys.C);
            using (Form1 form = OpenForm())
            {
                ListView partitions = Get<ListView>(form, "lstPartitions");
                Assert.Equal(new[] { "Sales CN=Sales,DC=corp,DC=example", "Support CN=Support,DC=corp,DC=example" },
                             partitions.Items.Cast<ListViewItem>().Select(r => r.SubItems[0].Text + " " + r.SubItems[1].Text));
                // Selecting the first row and pressing Ctrl+C copies that row's distinguished
                // name.
                partitions.Items[0].Selected = true;
                Call(form, "lstPartitions_KeyUp", partitions, ctrlC);
            }
            using (Form1 form = OpenForm("missing.txt"))
            {
                ListView partitions = Get<ListView>(form, "lstPartitions");
                Assert.Equal("Error: DomainWithoutSCP", partitions.Items.Cast<ListViewItem>().Single().Text);
                // Ctrl+C with no row, then on the error row, copies nothing.
                Call(form, "lstPartitions_KeyUp", partitions, ctrlC);
                partitions.Items[0].Selected = true;
                Call(form, "lstPartitions_KeyUp", partitions, ctrlC);
            }
            // The clipboard is read only at the end. It still holds the Sales DN and a newline,
            // which shows that the later presses on the error window copied nothing over it.
            Assert.Equal("CN=Sales,DC=corp,DC=example" + System.Environment.NewLine, Clipboard.GetText());
        }

        [Fact]
        public void Check_password_against_the_directory()
        {
            using (Form1 form = OpenForm())
            {
                // Sets the name and password, clicks the check button and returns the result text
                // the window shows.
                string Check(string user, string password)
                {
                    Get<TextBox>(form, "txtUsername").Text = user;
                    Get<TextBox>(form, "txtPasswd").Text = password;
                    Click(form, "btnCheckPassword_Click");
                    return Result(form);
                }
                // Bare, domain-prefixed and user@domain names are all accepted, and a wrong
                // password reports failure. An unknown domain ends in an exception message.
                Assert.Equal("Password check succeeded", Check("alice", "Alice-pass1"));
                Assert.Equal("Password check succeeded", Check("corp\\bob", "Bob+pass&2"));
                Assert.Equal("Password check failed", Check("alice@corp.example", "wrong"));
                Assert.StartsWith("Exception: Server down ", Check("other\\alice", "Alice-pass1"));
            }
        }

        [Fact]
        public void Mode_sets_the_user_type_and_the_password_verifications()
        {
            Config.Parse(WriteConfig());
            using (Form1 form = OpenForm())
            {
                // Raw mode sends "raw" as the user type and turns off both checks that need a
                // directory password. AD mode sends the current domain and turns the password
                // check back on.
                Get<RadioButton>(form, "radioButtonRaw").Checked = true;
                Assert.Equal("raw", APIWrapper.UserType);
                Assert.False(Get<Button>(form, "btnVerifyPasswd").Enabled);
                Assert.False(Get<Button>(form, "btnVerifyBoth").Enabled);

                Get<RadioButton>(form, "radioButtonAd").Checked = true;
                Assert.Equal(ApiClient.CurrentDomain, APIWrapper.UserType);
                Assert.True(Get<Button>(form, "btnVerifyPasswd").Enabled);
            }
        }

        [Fact]
        public void Phone_number_takes_digits_spaces_parentheses_and_plus_only()
        {
            using (Form1 form = OpenForm())
            {
                // Each character goes through the KeyPress handler, and any it marks Handled is
                // dropped. From "+1 (555) x-12a" the x, the - and the a are refused, leaving "+1
                // (555) 12".
                string kept = new string("+1 (555) x-12a".Where(c =>
                {
                    var e = new KeyPressEventArgs(c);
                    Call(form, "txtPhoneNumber_KeyPress", form, e);
                    return !e.Handled;
                }).ToArray());
                Assert.Equal("+1 (555) 12", kept);
            }
        }

        [Fact]
        public void Config_enables_the_actions_or_names_the_bad_setting()
        {
            using (Form1 form = OpenForm())
            {
                Config.Parse(WriteConfig());
                // After a valid config, enabling the action buttons turns on the token list
                // button.
                Call(form, "EnableActionButtons", true);
                Assert.True(Get<Button>(form, "butListTokens").Enabled);
            }
            string Refused(string config) => Assert.Throws<InvalidDataException>(() => Config.Parse(config)).Message;
            // Each bad setting is refused with a message naming its element: no servers, a 4-byte
            // key, a timeout that is not a number, and a verbose flag that is not accepted.
            Assert.Equal("No data for 'ServerAddress' configuration element", Refused(WriteConfig(servers: "")));
            Assert.Equal("The 'ClientKey' configuration element contains invalid data.", Refused(WriteConfig(key: "00112233")));
            Assert.StartsWith("Invalid data for 'Timeout'", Refused(WriteConfig(timeout: "ten")));
            Assert.StartsWith("The 'VerboseLogging' configuration element has incorrect value.", Refused(WriteConfig(verbose: "yes")));
        }
    }
}
