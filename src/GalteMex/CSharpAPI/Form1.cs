/*
 * A Windows Forms test harness for a token and password API: each button reads the form's inputs,
 * calls a matching APIWrapper method with the HTTP method picked in the radio group, and shows the
 * raw reply in the result box. Nothing is enabled until a client configuration file is parsed
 * through the Initialize API button. Token replies are decoded as JSON into the token list, and
 * the selected item's serial feeds the token box that assign, delete, enable, disable and PIN
 * calls read. Verify buttons start many background calls whose results come back on the UI thread
 * through shared counters.
 */
using System;
using System.Windows.Forms;
using System.Web.Helpers;
using System.Linq;
using System.Collections.Generic;
using GalteMex.ActiveDirectory.Library;
using System.Text.RegularExpressions;
using System.DirectoryServices.AccountManagement;
using System.Threading;
using System.Threading.Tasks;

namespace GalteMex.CSharpAPI
{
    public partial class Form1 : Form
    {
        private static readonly string strWatermarkAD_s = "\"domain\\user\"   or   \"username\"   or   UPN";
        private static readonly string strWatermarkRAW_s = "\"user id\"";
        private static readonly Regex regexPhoneCheck_s = new Regex("[)(0-9\\s+]");
        /// <summary>
        /// Static, so every Form1 instance shares this counter; the thread-pool verify tasks and
        /// the UI continuation both touch it, hence all access goes through Interlocked.
        /// </summary>
        private static long cntCompleted_s = 0;
        private long CompletedCount {
            get { return Interlocked.Read(ref cntCompleted_s); }
            set { Interlocked.Exchange(ref cntCompleted_s, value); }
        }
        private void CompletedIncrement() { Interlocked.Increment(ref cntCompleted_s); }
        /// <summary>
        /// Holds 1 once any verify reply in the current run is not a success, 0 otherwise; kept as
        /// a long so Interlocked can read and write it from any thread.
        /// </summary>
        private static long bVerifyFailed_s = 0;
        private bool VerifyFailed {
            get { return Interlocked.Read(ref bVerifyFailed_s) == 1; }
            set { Interlocked.Exchange(ref bVerifyFailed_s, value ? 1 : 0); }
        }

        public Form1()
        {
            InitializeComponent();

            // Raises the per-host HTTP connection limit so parallel verify runs are not queued on
            // a few sockets. For 4 cores: 4*2=8, *5=40. For 8 cores: 8*8=64, *5=320. For 16 cores:
            // 16*8*5=640, capped at 500.
            int cntProc = System.Environment.ProcessorCount;
            int cntLimit = cntProc * (cntProc < 8 ? 2 : 8);
            System.Net.ServicePointManager.DefaultConnectionLimit = Math.Min(500, cntLimit * 5);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Checking AD mode here fires radioButtons_CheckedChanged, which writes the current
            // domain into txtUserType and so, through txtUserType_TextChanged, sets
            // APIWrapper.UserType before any call is made.
            this.radioButtonAd.Checked = true;
            this.txtUsername.Cue = strWatermarkAD_s;
            // Overrides the Get default set in the designer, so calls go out as POST until the
            // user picks another method.
            radPost.Checked = true;
            FillPartitions();

            toolTip1.SetToolTip(lstPartitions, "Select a row then CTRL+C to copy CN to clipboard");
            toolTip1.SetToolTip(btnLstUnassigned, "List unassigned hard-tokens");
            toolTip1.SetToolTip(btnDeleteUnassigned, "Delete unassigned soft-tokens");
            toolTip1.SetToolTip(butInitializeAPI, "Load or reload the configuration\nfile and initialize the utility");
            toolTip1.SetToolTip(btnGetVersion, "Get the version and the build number of the API Service");
            toolTip1.SetToolTip(butListTokens, "List all the tokens assigned to the user");
            toolTip1.SetToolTip(butCreateSoftToken, "Create a soft-token. The token\nneeds to be assigned to a user.");
            toolTip1.SetToolTip(butDelete, "Delete the token.\nDeleted hard-tokens can be reimported.\nDeleted soft-tokens cannot be recreated\nunless restored from a backup.");
            toolTip1.SetToolTip(butAssignToken, "Assign or reassign the token");
            toolTip1.SetToolTip(butUnassignToken, "Unassign the token");
            toolTip1.SetToolTip(btnVerifyPasswd, "Verify domain password");
            toolTip1.SetToolTip(btnVerifyOtp, "Verify one-time password (OTP)");
            toolTip1.SetToolTip(btnVerifyBoth, "Verify password and OTP");
            toolTip1.SetToolTip(butEnableToken, "Enable the token");
            toolTip1.SetToolTip(butDisableToken, "Disable the token");
            toolTip1.SetToolTip(butWhoAmI, "Get the AD LDS database partition\noptionally attached to the API client key");
            toolTip1.SetToolTip(butCloseSession, "Close the session\nwith the API Service");
            toolTip1.SetToolTip(btnSetPin, "Set or remove PIN for the token");
            toolTip1.SetToolTip(btnCheckPassword, "Check password without contacting the API Service");
            toolTip1.SetToolTip(btnGetLicense, "Get licensing status");
        }

        private void listboxTokens_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is the Serial member of the bound anonymous item, because ValueMember
            // is set to "Serial" when the list is filled.
            if (listboxTokens.SelectedValue != null)
                txtTokenGUID.Text = listboxTokens.SelectedValue.ToString();
            else
                txtTokenGUID.Text = string.Empty;
        }

        private void SetResponseLabel(bool bServer)
        {
            lblServerResponse.Text = bServer ? "Server Response" : "Local call result";
        }

        private APIMethodType GetMethodType()
        {
            // Checked in order Get, Put, Post, Delete; if none of the radios is checked the method
            // falls back to Post.
            if (radGet.Checked)
            {
                return APIMethodType.Get;
            }
            else if (radPut.Checked)
            {
                return APIMethodType.Put;
            }
            else if (radPost.Checked)
            {
                return APIMethodType.Post;
            }
            else if (radDelete.Checked)
            {
                return APIMethodType.Delete;
            }
            return APIMethodType.Post;
        }

        private void FillPartitions()
        {
            try
            {
                // Reads the partitions from the domain's admin instance and adds one two-column
                // row each, display name then DN. On failure a single one-column error row is
                // added instead, which the copy handler skips because it has no second column.
                DomainContext domCtx = new DomainContext();
                GalteMexInstance instance = domCtx.AdminInstance;
                using (GalteMexConfigurationSet configSet = new GalteMexConfigurationSet(instance))
                {
                    foreach (GalteMexPartition partition in configSet.Partitions)
                    {
                        string[] strItems = { partition.DisplayName, partition.DN };
                        ListViewItem item = new ListViewItem(strItems);
                        lstPartitions.Items.Add(item);
                    }
                }
            }
            catch (DomainWithoutSCP)
            {
                lstPartitions.Items.Add("Error: DomainWithoutSCP");
            }
            catch (DomainNotMappedToPartition)
            {
                lstPartitions.Items.Add("Error: DomainNotMappedToPartition");
            }
            catch (Exception)
            {
                lstPartitions.Items.Add("Partition information not available");
            }
        }

        private string GetUsername()
        {
            return txtUsername.Text;
        }

        private void EnableActionButtons(bool bEnable)
        {
            butListTokens.Enabled = bEnable;
            butAssignToken.Enabled = bEnable;
            butUnassignToken.Enabled = bEnable;
            butCreateSoftToken.Enabled = bEnable;
            // Check Password stays enabled whatever bEnable is, since its handler talks only to
            // the domain through PrincipalContext and never uses the parsed configuration.
            btnCheckPassword.Enabled = true;
            // Password-based verification is only offered outside raw mode, matching the rule in
            // radioButtons_CheckedChanged.
            btnVerifyBoth.Enabled = bEnable && txtUserType.Text != "raw";
            btnVerifyOtp.Enabled = bEnable;
            btnVerifyPasswd.Enabled = bEnable && txtUserType.Text != "raw";
            butDelete.Enabled = bEnable;
            butCloseSession.Enabled = bEnable;
            butEnableToken.Enabled = bEnable;
            butDisableToken.Enabled = bEnable;
            butWhoAmI.Enabled = bEnable;
            butSendSMS.Enabled = false; // not supported yet
            btnLstUnassigned.Enabled = bEnable;
            btnGetVersion.Enabled = bEnable;
            btnDeleteUnassigned.Enabled = bEnable;
            btnSetPin.Enabled = bEnable;
            btnGetLicense.Enabled = bEnable;
        }

        private void butInitializeAPI_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Title = "Please select the Client Configuration File",
                Filter = "API Client config files (*.config)|*.config|All Files (*.*)|*.*"
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The buttons are enabled only when parsing returns without throwing; any
                    // exception leaves every service button disabled again, so a bad file cannot
                    // leave a half-enabled form.
                    Config.Parse(dlg.FileName);
                    EnableActionButtons(true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message ?? "No description", "Exception - invalid configuration");
                    EnableActionButtons(false);
                }
            }
        }

        private void butListTokens_Click(object sender, EventArgs e)
        {
            // Cursor.Current only lasts until the message loop runs again, which is enough here
            // because the API call below blocks the UI thread.
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            string username = GetUsername();
            string strReturned = APIWrapper.List(username, GetMethodType());
            if (null == strReturned)
            {
                txtAPIResult.Text = "<null>";
                // DataSource must be cleared before Items.Clear or Items.Add, because WinForms
                // does not allow changing Items while a data source is bound.
                listboxTokens.DataSource = null;
                listboxTokens.Items.Clear();
            }
            else
            {
                txtAPIResult.Text = strReturned;
                try
                {
                    // Json.Decode returns a dynamic object; a missing member reads as null, so a
                    // reply without "result" also fails the success test and clears the list.
                    var decoded = Json.Decode(strReturned);
                    string strResult = decoded.result;
                    if (strResult != "success")
                    {
                        listboxTokens.DataSource = null;
                        listboxTokens.Items.Clear();
                        return;
                    }
                    try
                    {
                        // Each element of details is projected to an anonymous item whose Serial
                        // feeds the token box and whose Name is shown. If details is not a list of
                        // objects with those members, the binder throws and a single placeholder
                        // row is shown.
                        var list = ((IEnumerable<dynamic>)decoded.details).ToList();
                        var dataSource = list
                            .Select(t => new { Serial = t.tokenSerial, Name = t.tokenName })
                            .ToList();

                        listboxTokens.DataSource = dataSource;
                        listboxTokens.DisplayMember = "Name";
                        listboxTokens.ValueMember = "Serial";
                    }
                    catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                    {
                        listboxTokens.DataSource = null;
                        listboxTokens.Items.Add(new { Name = "Please check API Service version, 4.3.8.9+ is required", Serial = "unsupported" });
                        listboxTokens.DisplayMember = "Name";
                        listboxTokens.ValueMember = "Serial";
                    }
                }
                catch (Exception)
                {
                    listboxTokens.DataSource = null;
                    listboxTokens.Items.Clear();
                }
            }
        }

        private void butCreateSoftToken_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            // The reply's tokenLink and tokenSerial fill the link and token boxes, so a newly
            // created token can be assigned straight away with Assign Token.
            string strReturned = APIWrapper.CreateSoftToken("4", GetMethodType());
            txtAPIResult.Text = strReturned ?? "<null>";
            if (null == strReturned)
            {
                txtTokenLink.Clear();
            }
            else
            {
                try
                {
                    var decoded = Json.Decode(strReturned);
                    string strResult = decoded.result;
                    if (strResult != "success")
                    {
                        // On a non-success result the raw reply stays in the result box and the
                        // link box keeps its previous value.
                        return;
                    }
                    try
                    {
                        var details = decoded.details;
                        txtTokenLink.Text = details.tokenLink;
                        txtTokenGUID.Text = details.tokenSerial;
                    }
                    catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException e1)
                    {
                        txtTokenLink.Clear();
                        txtAPIResult.Text = "RuntimeBinderException: " + e1.Message;
                    }
                }
                catch (Exception e2)
                {
                    txtTokenLink.Clear();
                    txtAPIResult.Text = "Exception: " + e2.Message;
                }
            }
        }

        private void butAssignToken_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            string username = GetUsername();
            string tokenGUID = txtTokenGUID.Text;
            string strReturned = APIWrapper.Assign(username, tokenGUID, GetMethodType());
            txtAPIResult.Text = strReturned;

            // The reply is parsed into string pairs; a message box appears only on "success", and
            // any other outcome is seen only in the raw reply shown above.
            Dictionary<string, string> parsed = ApiClient.ParseApiJson(strReturned);
            if (null != parsed && parsed.ContainsKey("result"))
            {
                if (parsed["result"] == "success")
                {
                    if (parsed.ContainsKey("details"))
                        MessageBox.Show("Success\nDetails : " + parsed["details"]);
                    else
                        MessageBox.Show("Success");
                }
            }
        }

        private void butUnassignToken_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            string tokenGUID = txtTokenGUID.Text;
            // Only the token serial is sent; the username box is not read for unassigning.
            string strReturned = APIWrapper.Unassign(tokenGUID, GetMethodType());
            txtAPIResult.Text = strReturned;

            Dictionary<string, string> parsed = ApiClient.ParseApiJson(strReturned);
            if (null != parsed && parsed.ContainsKey("result"))
            {
                if (parsed["result"] == "success")
                {
                    if (parsed.ContainsKey("details"))
                        MessageBox.Show("Success\nDetails : " + parsed["details"]);
                    else
                        MessageBox.Show("Success");
                }
            }
        }

        private void btnVerifyOtp_Click(object sender, EventArgs e)
        {
            string username = GetUsername();
            string OTP = txtOTP.Text;
            APIMethodType method = GetMethodType();
            // The counter's minimum is 1 and maximum 10,000,000, so the cast to int cannot
            // overflow and at least one request is sent.
            int cntRequested = (int)cntVerifyCount.Value;
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(OTP))
            {
                MessageBox.Show("No input data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The button and counter are disabled until UpdateVerifyCount sees the final success
            // or the first failure, which stops a second run from resetting the shared counters
            // mid-run.
            this.UseWaitCursor = true;
            btnVerifyOtp.Enabled = false;
            SetResponseLabel(true);
            CompletedCount = 0;
            VerifyFailed = false;
            txtVerifyCompleted.Text = "0";
            this.Refresh();
            cntVerifyCount.Enabled = false;
            CompletedCount = 0;
            // Requests are queued without waiting, so the loop's VerifyFailed check only stops
            // queuing once a failure's continuation has already run; tasks already queued instead
            // see the flag inside the lambda and return an empty string without calling the
            // service.
            for (int idx = 0; idx < cntRequested; idx++)
            {
                if (VerifyFailed) break;
                // The continuation runs on the UI synchronization context, so UpdateVerifyCount
                // can touch controls directly.
                Task.Factory.StartNew(() => { return VerifyFailed ? string.Empty : APIWrapper.Verify(username, null, OTP, method); },
                                TaskCreationOptions.PreferFairness)
                .ContinueWith(t => UpdateVerifyCount(t.Result, btnVerifyOtp),
                        TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Runs on the UI thread once per finished verify task. An empty response, from a task
        /// skipped after a failure, is ignored, and once VerifyFailed is set every later result is
        /// ignored, including successes.
        /// </summary>
        private void UpdateVerifyCount(string response, Button btn)
        {
            if (VerifyFailed || string.IsNullOrWhiteSpace(response)) return;
            txtAPIResult.Text = response;
            Dictionary<string, string> parsed = ApiClient.ParseApiJson(response);
            if (null != parsed && parsed.ContainsKey("result") && parsed["result"] == "success")
            {
                CompletedIncrement();
                // The target is read from the counter again; it is disabled during the run, so it
                // equals the value the loop used.
                int nRequested = (int)cntVerifyCount.Value;
                bool isFinal = CompletedCount == nRequested;
                // Runs of 100 or more refresh the count only every tenth success plus the last.
                // For a target of 250 the box shows 10, 20, …, 240, then 250; for a target of 50
                // it updates on every success.
                bool bPeriodicRefresh = (!isFinal && nRequested >= 100 && (CompletedCount % 10) == 0);
                bool bRefresh = isFinal || bPeriodicRefresh || nRequested < 100;
                if (bRefresh)
                {
                    txtVerifyCompleted.Text = $"{CompletedCount}";
                    txtVerifyCompleted.Refresh();
                }
                if (isFinal)
                {
                    cntVerifyCount.Enabled = true;
                    btn.Enabled = true;
                    this.UseWaitCursor = false;
                }
            } else
            {
                // The first failure shows the message box; later failures find the flag already
                // set and return at the top of the method, so the warning appears once per run.
                bool bWarnAlready = VerifyFailed;
                VerifyFailed = true;
                if (!bWarnAlready) MessageBox.Show("Verification failed", "Error");
                cntVerifyCount.Enabled = true;
                btn.Enabled = true;
                this.UseWaitCursor = false;
            }
        }

         private void butDelete_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            string tokenGUID = txtTokenGUID.Text;
            // Like unassign, deletion is keyed only on the serial in the token box, which is
            // filled by selecting a list item or by creating a token.
            string strReturned = APIWrapper.Delete(tokenGUID, GetMethodType());
            txtAPIResult.Text = strReturned;

            Dictionary<string, string> parsed = ApiClient.ParseApiJson(strReturned);
            if (null != parsed && parsed.ContainsKey("result"))
            {
                if (parsed["result"] == "success")
                {
                    if (parsed.ContainsKey("details"))
                        MessageBox.Show("Success\nDetails : " + parsed["details"]);
                    else
                        MessageBox.Show("Success");
                }
            }
        }

        private void butCloseSession_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            // Sends no user or token data; only the chosen HTTP method is passed.
            string strReturned = APIWrapper.CloseSession(GetMethodType());
            txtAPIResult.Text = strReturned;
        }

        private void butDisableToken_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            string tokenGUID = txtTokenGUID.Text;
            // The reply is shown as is; unlike assign and delete, no success message box is
            // raised.
            string strReturned = APIWrapper.Disable(tokenGUID, GetMethodType());
            txtAPIResult.Text = strReturned;
        }

        private void butEnableToken_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            string tokenGUID = txtTokenGUID.Text;
            string strReturned = APIWrapper.Enable(tokenGUID, GetMethodType());
            txtAPIResult.Text = strReturned;
        }

        private void btnVerifyPasswd_Click(object sender, EventArgs e)
        {
            string username = GetUsername();
            string passwd = txtPasswd.Text;
            APIMethodType method = GetMethodType();
            // Same run pattern as OTP verification, but the OTP argument is null, so only the
            // password is checked.
            int cntRequested = (int)cntVerifyCount.Value;
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(passwd))
            {
                MessageBox.Show("No input data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.UseWaitCursor = true;
            btnVerifyPasswd.Enabled = false;
            SetResponseLabel(true);
            CompletedCount = 0;
            VerifyFailed = false;
            txtVerifyCompleted.Text = "0";
            this.Refresh();
            cntVerifyCount.Enabled = false;
            CompletedCount = 0;
            for (int idx = 0; idx < cntRequested; idx++)
            {
                if (VerifyFailed) break;
                Task.Factory.StartNew(() => { return VerifyFailed ? string.Empty : APIWrapper.Verify(username, passwd, null, method); },
                                TaskCreationOptions.PreferFairness)
                .ContinueWith(t => UpdateVerifyCount(t.Result, btnVerifyPasswd),
                        TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void butVerifyBoth_Click(object sender, EventArgs e)
        {
            string username = GetUsername();
            string passwd = txtPasswd.Text;
            string OTP = txtOTP.Text;
            APIMethodType method = GetMethodType();
            int cntRequested = (int)cntVerifyCount.Value;
            // All three inputs must be non-blank before any request is queued; the run then uses
            // the shared counters exactly as the other verify buttons do.
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(passwd) || string.IsNullOrWhiteSpace(OTP))
            {
                MessageBox.Show("No input data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.UseWaitCursor = true;
            btnVerifyBoth.Enabled = false;
            SetResponseLabel(true);
            CompletedCount = 0;
            VerifyFailed = false;
            txtVerifyCompleted.Text = "0";
            this.Refresh();
            cntVerifyCount.Enabled = false;
            CompletedCount = 0;
            for (int idx = 0; idx < cntRequested; idx++)
            {
                if (VerifyFailed) break;
                Task.Factory.StartNew(() => { return VerifyFailed ? string.Empty : APIWrapper.Verify(username, passwd, OTP, method); },
                                TaskCreationOptions.PreferFairness)
                .ContinueWith(t => UpdateVerifyCount(t.Result, btnVerifyBoth),
                        TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void btnCheckPassword_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The label switches to "Local call result" because this check goes to the domain
            // directly, not to the API service.
            SetResponseLabel(false);

            string username = GetUsername();
            string passwd = this.txtPasswd.Text;

            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(passwd))
            {
                MessageBox.Show("No input data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool bSuccess;
            int ix = username.IndexOf('\\');
            try
            {
                using (PrincipalContext pc = (-1 == ix) ? new PrincipalContext(ContextType.Domain)
                                                       : new PrincipalContext(ContextType.Domain, username.Substring(0, ix)))
                {
                    bSuccess = pc.ValidateCredentials((-1 == ix) ? username : username.Substring(ix + 1), passwd);
                }
            }
            catch (PrincipalServerDownException pe)
            {
                // Both catch paths return early, so the success or failure line below is written
                // only when validation actually ran.
                txtAPIResult.Text = "Exception: Server down " + pe.Message;
                return;
            }
            catch (Exception ex)
            {
                txtAPIResult.Text = "Exception: " + ex.Message;
                return;
            }
            txtAPIResult.Text = $"Password check {(bSuccess ? "succeeded" : "failed")}";
        }

        private void btnWhoami_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            // Asks the service for the partition tied to the API client key; the reply is shown
            // unparsed.
            string strReturned = APIWrapper.WhoAmI(GetMethodType());
            txtAPIResult.Text = strReturned;
        }

        private void butSendSMS_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            SetResponseLabel(true);
            string phoneNumber = txtPhoneNumber.Text;
            // The phone number is sent as typed; its characters were already limited by
            // txtPhoneNumber_KeyPress.
            string strReturned = APIWrapper.SendSMS(phoneNumber, GetMethodType());
            txtAPIResult.Text = strReturned;
        }

        private void btnListUnassigned_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            string strReturned = APIWrapper.ListUnassignedHardtokens(GetMethodType());
            // A null reply, or a WebException text that contains "404", is read as the service
            // lacking this endpoint; the version hint is shown above whatever text came back.
            if (null == strReturned ||
                (strReturned.StartsWith("WebException") && -1 != strReturned.IndexOf("404")))
            {
                txtAPIResult.Text = "Please check API Service version, 4.3.8.9+ is required" + Environment.NewLine + Environment.NewLine + (strReturned ?? string.Empty);
                listboxTokens.DataSource = null;
                listboxTokens.Items.Clear();
                return;
            }
            txtAPIResult.Text = strReturned;
            try
            {
                var decoded = Json.Decode(strReturned);
                string strResult = decoded.result;
                if (strResult != "success")
                {
                    listboxTokens.DataSource = null;
                    listboxTokens.Items.Clear();
                    return;
                }
                try
                {
                    var list = ((IEnumerable<dynamic>)decoded.details).ToList();
                    // Same projection as butListTokens_Click, so the selected unassigned token's
                    // serial lands in the token box for assigning.
                    var dataSource = list.Select(t => new { Serial = t.tokenSerial, Name = t.tokenName }).ToList();

                    listboxTokens.DataSource = dataSource;
                    listboxTokens.DisplayMember = "Name";
                    listboxTokens.ValueMember = "Serial";
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                {
                    listboxTokens.DataSource = null;
                    listboxTokens.Items.Add(new { Name = "Please check API Service version, 4.3.8.9+ is required", Serial = "unsupported" });
                    listboxTokens.DisplayMember = "Name";
                    listboxTokens.ValueMember = "Serial";
                }
            }
            catch (Exception)
            {
                listboxTokens.DataSource = null;
                listboxTokens.Items.Clear();
            }
        }

        private void btnGetVersion_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            string strReturned = APIWrapper.GetVersion(GetMethodType());
            // Same missing-endpoint test as the other newer calls: null or a WebException text
            // containing "404".
            if (null == strReturned ||
                (strReturned.StartsWith("WebException") && -1 != strReturned.IndexOf("404")))
            {
                txtAPIResult.Text = "Please check API Service version, 4.3.8.9+ is required" + Environment.NewLine + Environment.NewLine + (strReturned ?? string.Empty);
                return;
            }
            txtAPIResult.Text = strReturned;
        }

        private void txtUserType_TextChanged(object sender, EventArgs e)
        {
            // Typing exactly "raw" selects raw mode and any other text selects AD mode; the text
            // itself becomes APIWrapper.UserType, so a domain typed here is sent as is.
            this.radioButtonRaw.Checked = txtUserType.Text == "raw";
            this.radioButtonAd.Checked = !this.radioButtonRaw.Checked;
            APIWrapper.UserType = txtUserType.Text;
        }

        private void radioButtons_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRaw.Checked)
            {
                // Setting the text fires txtUserType_TextChanged, which re-applies the same radio
                // state and copies the text to APIWrapper.UserType.
                txtUserType.Text = "raw";
                this.txtUsername.Cue = strWatermarkRAW_s;
            }
            else if (radioButtonAd.Checked)
            {
                // In AD mode the default domain comes from ApiClient.CurrentDomain and can be
                // edited afterwards in the text box.
                txtUserType.Text = ApiClient.CurrentDomain;
                this.txtUsername.Cue = strWatermarkAD_s;
            }

            // Password verification stays off in raw mode and before a configuration has been
            // parsed, in line with EnableActionButtons.
            btnVerifyPasswd.Enabled = btnVerifyBoth.Enabled = radioButtonAd.Checked && Config.Parsed;
        }

        private void lstPartitions_KeyUp(object sender, KeyEventArgs e)
        {
            // Only a Ctrl+C key release is acted on; other keys leave the clipboard alone.
            if (sender != lstPartitions) return;
            if (e.Control && e.KeyCode == Keys.C)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Column 1 is the CN. MultiSelect is off, so at most one line is copied; an error
                // row has no CN, and with nothing to copy the clipboard is left as it is.
                foreach (ListViewItem item in lstPartitions.SelectedItems) if (item.SubItems.Count > 1) sb.AppendLine(item.SubItems[1].Text);
                if (sb.Length > 0) Clipboard.SetText(sb.ToString());
            }
        }

        private void btnDeleteUnassigned_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            // Takes no token or user input and shows the reply unparsed, after the same
            // missing-endpoint test as the other newer calls.
            string strReturned = APIWrapper.DeleteUnassigned(GetMethodType());
            if (null == strReturned ||
                (strReturned.StartsWith("WebException") && -1 != strReturned.IndexOf("404")))
            {
                txtAPIResult.Text = "Please check API Service version, 4.3.8.9+ is required" + Environment.NewLine + Environment.NewLine + (strReturned ?? string.Empty);
                return;
            }
            txtAPIResult.Text = strReturned;
        }

        private void btnSetPin_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            // The serial comes from the token box and the PIN from a box limited to 8 characters.
            string strReturned = APIWrapper.SetPin(this.txtTokenGUID.Text, this.txtPin.Text, GetMethodType());
            if (null == strReturned ||
                (strReturned.StartsWith("WebException") && -1 != strReturned.IndexOf("404")))
            {
                txtAPIResult.Text = "Please check API Service version, 4.3.8.9+ is required" + Environment.NewLine + Environment.NewLine + (strReturned ?? string.Empty);
                return;
            }
            txtAPIResult.Text = strReturned;
        }

        private void txtPhoneNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass through untouched so editing still works.
            if (Char.IsControl(e.KeyChar))
                return;

            // The pattern matches one character that is a digit, whitespace, '+', '(' or ')'; any
            // other typed character is swallowed by setting Handled.
            if (!regexPhoneCheck_s.IsMatch(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        private void btnGetLicense_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            SetResponseLabel(true);
            string strReturned = APIWrapper.GetLicense(GetMethodType());
            if (null == strReturned ||
                (strReturned.StartsWith("WebException") && -1 != strReturned.IndexOf("404")))
            {
                // Same missing-endpoint test as the other calls, but the hint names a higher
                // service version for the licensing endpoint.
                txtAPIResult.Text = "Please check API Service version, 4.3.9.1+ is required" + Environment.NewLine + Environment.NewLine + (strReturned ?? string.Empty);
                return;
            }
            txtAPIResult.Text = strReturned;
        }
    }
}
