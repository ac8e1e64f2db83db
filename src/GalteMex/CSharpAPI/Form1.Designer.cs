namespace GalteMex.CSharpAPI
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.butListTokens = new System.Windows.Forms.Button();
            this.listboxTokens = new System.Windows.Forms.ListBox();
            this.txtTokenGUID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtOTP = new System.Windows.Forms.TextBox();
            this.butAssignToken = new System.Windows.Forms.Button();
            this.butUnassignToken = new System.Windows.Forms.Button();
            this.butCreateSoftToken = new System.Windows.Forms.Button();
            this.txtPhoneNumber = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.butInitializeAPI = new System.Windows.Forms.Button();
            this.txtAPIResult = new System.Windows.Forms.TextBox();
            this.txtTokenLink = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.butDelete = new System.Windows.Forms.Button();
            this.butCloseSession = new System.Windows.Forms.Button();
            this.butDisableToken = new System.Windows.Forms.Button();
            this.butEnableToken = new System.Windows.Forms.Button();
            this.txtPasswd = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnVerifyPasswd = new System.Windows.Forms.Button();
            this.btnVerifyBoth = new System.Windows.Forms.Button();
            this.btnCheckPassword = new System.Windows.Forms.Button();
            this.butWhoAmI = new System.Windows.Forms.Button();
            this.butSendSMS = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radDelete = new System.Windows.Forms.RadioButton();
            this.radPost = new System.Windows.Forms.RadioButton();
            this.radPut = new System.Windows.Forms.RadioButton();
            this.radGet = new System.Windows.Forms.RadioButton();
            this.btnLstUnassigned = new System.Windows.Forms.Button();
            this.btnGetVersion = new System.Windows.Forms.Button();
            this.grpUserType = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.radioButtonRaw = new System.Windows.Forms.RadioButton();
            this.radioButtonAd = new System.Windows.Forms.RadioButton();
            this.txtUserType = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.lblServerResponse = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnVerifyOtp = new System.Windows.Forms.Button();
            this.lstPartitions = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDeleteUnassigned = new System.Windows.Forms.Button();
            this.btnSetPin = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPin = new System.Windows.Forms.TextBox();
            this.grpVerify = new System.Windows.Forms.GroupBox();
            this.txtVerifyCompleted = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cntVerifyCount = new System.Windows.Forms.NumericUpDown();
            this.txtUsername = new GalteMex.CSharpAPI.CueTextBox();
            this.btnGetLicense = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.grpUserType.SuspendLayout();
            this.grpVerify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cntVerifyCount)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Username";
            // 
            // butListTokens
            // 
            this.butListTokens.Enabled = false;
            this.butListTokens.Location = new System.Drawing.Point(486, 47);
            this.butListTokens.Name = "butListTokens";
            this.butListTokens.Size = new System.Drawing.Size(105, 25);
            this.butListTokens.TabIndex = 7;
            this.butListTokens.Text = "List User Tokens";
            this.butListTokens.UseVisualStyleBackColor = true;
            this.butListTokens.Click += new System.EventHandler(this.butListTokens_Click);
            // 
            // listboxTokens
            // 
            this.listboxTokens.DisplayMember = "Name";
            this.listboxTokens.FormattingEnabled = true;
            this.listboxTokens.HorizontalScrollbar = true;
            this.listboxTokens.Location = new System.Drawing.Point(447, 446);
            this.listboxTokens.Name = "listboxTokens";
            this.listboxTokens.Size = new System.Drawing.Size(252, 290);
            this.listboxTokens.TabIndex = 3;
            this.listboxTokens.ValueMember = "Serial";
            this.listboxTokens.SelectedIndexChanged += new System.EventHandler(this.listboxTokens_SelectedIndexChanged);
            // 
            // txtTokenGUID
            // 
            this.txtTokenGUID.Location = new System.Drawing.Point(87, 116);
            this.txtTokenGUID.Name = "txtTokenGUID";
            this.txtTokenGUID.ReadOnly = true;
            this.txtTokenGUID.Size = new System.Drawing.Size(251, 20);
            this.txtTokenGUID.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(43, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Token";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "OTP";
            // 
            // txtOTP
            // 
            this.txtOTP.Location = new System.Drawing.Point(87, 46);
            this.txtOTP.MaxLength = 64;
            this.txtOTP.Name = "txtOTP";
            this.txtOTP.Size = new System.Drawing.Size(251, 20);
            this.txtOTP.TabIndex = 1;
            // 
            // butAssignToken
            // 
            this.butAssignToken.Enabled = false;
            this.butAssignToken.Location = new System.Drawing.Point(486, 115);
            this.butAssignToken.Name = "butAssignToken";
            this.butAssignToken.Size = new System.Drawing.Size(105, 25);
            this.butAssignToken.TabIndex = 11;
            this.butAssignToken.Text = "Assign Token";
            this.butAssignToken.UseVisualStyleBackColor = true;
            this.butAssignToken.Click += new System.EventHandler(this.butAssignToken_Click);
            // 
            // butUnassignToken
            // 
            this.butUnassignToken.Enabled = false;
            this.butUnassignToken.Location = new System.Drawing.Point(604, 115);
            this.butUnassignToken.Name = "butUnassignToken";
            this.butUnassignToken.Size = new System.Drawing.Size(99, 25);
            this.butUnassignToken.TabIndex = 12;
            this.butUnassignToken.Text = "Unassign Token";
            this.butUnassignToken.UseVisualStyleBackColor = true;
            this.butUnassignToken.Click += new System.EventHandler(this.butUnassignToken_Click);
            // 
            // butCreateSoftToken
            // 
            this.butCreateSoftToken.Enabled = false;
            this.butCreateSoftToken.Location = new System.Drawing.Point(486, 81);
            this.butCreateSoftToken.Name = "butCreateSoftToken";
            this.butCreateSoftToken.Size = new System.Drawing.Size(105, 25);
            this.butCreateSoftToken.TabIndex = 9;
            this.butCreateSoftToken.Text = "Create Token";
            this.butCreateSoftToken.UseVisualStyleBackColor = true;
            this.butCreateSoftToken.Click += new System.EventHandler(this.butCreateSoftToken_Click);
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Location = new System.Drawing.Point(87, 148);
            this.txtPhoneNumber.MaxLength = 64;
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(139, 20);
            this.txtPhoneNumber.TabIndex = 15;
            this.txtPhoneNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPhoneNumber_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 151);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Phone Number";
            // 
            // butInitializeAPI
            // 
            this.butInitializeAPI.Location = new System.Drawing.Point(486, 13);
            this.butInitializeAPI.Name = "butInitializeAPI";
            this.butInitializeAPI.Size = new System.Drawing.Size(105, 25);
            this.butInitializeAPI.TabIndex = 5;
            this.butInitializeAPI.Text = "Initialize API";
            this.butInitializeAPI.UseVisualStyleBackColor = true;
            this.butInitializeAPI.Click += new System.EventHandler(this.butInitializeAPI_Click);
            // 
            // txtAPIResult
            // 
            this.txtAPIResult.Location = new System.Drawing.Point(13, 446);
            this.txtAPIResult.Multiline = true;
            this.txtAPIResult.Name = "txtAPIResult";
            this.txtAPIResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAPIResult.Size = new System.Drawing.Size(407, 290);
            this.txtAPIResult.TabIndex = 17;
            // 
            // txtTokenLink
            // 
            this.txtTokenLink.Location = new System.Drawing.Point(77, 388);
            this.txtTokenLink.Name = "txtTokenLink";
            this.txtTokenLink.ReadOnly = true;
            this.txtTokenLink.Size = new System.Drawing.Size(343, 20);
            this.txtTokenLink.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 391);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Token Link";
            // 
            // butDelete
            // 
            this.butDelete.Enabled = false;
            this.butDelete.Location = new System.Drawing.Point(604, 81);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(99, 25);
            this.butDelete.TabIndex = 10;
            this.butDelete.Text = "Delete Token";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // butCloseSession
            // 
            this.butCloseSession.Enabled = false;
            this.butCloseSession.Location = new System.Drawing.Point(604, 251);
            this.butCloseSession.Name = "butCloseSession";
            this.butCloseSession.Size = new System.Drawing.Size(100, 25);
            this.butCloseSession.TabIndex = 20;
            this.butCloseSession.Text = "Close Session";
            this.butCloseSession.UseVisualStyleBackColor = true;
            this.butCloseSession.Click += new System.EventHandler(this.butCloseSession_Click);
            // 
            // butDisableToken
            // 
            this.butDisableToken.Enabled = false;
            this.butDisableToken.Location = new System.Drawing.Point(604, 217);
            this.butDisableToken.Name = "butDisableToken";
            this.butDisableToken.Size = new System.Drawing.Size(99, 25);
            this.butDisableToken.TabIndex = 18;
            this.butDisableToken.Text = "Disable Token";
            this.butDisableToken.UseVisualStyleBackColor = true;
            this.butDisableToken.Click += new System.EventHandler(this.butDisableToken_Click);
            // 
            // butEnableToken
            // 
            this.butEnableToken.Enabled = false;
            this.butEnableToken.Location = new System.Drawing.Point(486, 217);
            this.butEnableToken.Name = "butEnableToken";
            this.butEnableToken.Size = new System.Drawing.Size(105, 25);
            this.butEnableToken.TabIndex = 17;
            this.butEnableToken.Text = "Enable Token";
            this.butEnableToken.UseVisualStyleBackColor = true;
            this.butEnableToken.Click += new System.EventHandler(this.butEnableToken_Click);
            // 
            // txtPasswd
            // 
            this.txtPasswd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPasswd.Location = new System.Drawing.Point(87, 80);
            this.txtPasswd.MaxLength = 256;
            this.txtPasswd.Name = "txtPasswd";
            this.txtPasswd.PasswordChar = '*';
            this.txtPasswd.Size = new System.Drawing.Size(139, 23);
            this.txtPasswd.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(26, 82);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 25;
            this.label6.Text = "Password";
            // 
            // btnVerifyPasswd
            // 
            this.btnVerifyPasswd.Enabled = false;
            this.btnVerifyPasswd.Location = new System.Drawing.Point(486, 149);
            this.btnVerifyPasswd.Name = "btnVerifyPasswd";
            this.btnVerifyPasswd.Size = new System.Drawing.Size(105, 25);
            this.btnVerifyPasswd.TabIndex = 13;
            this.btnVerifyPasswd.Text = "Verify Password";
            this.btnVerifyPasswd.UseVisualStyleBackColor = true;
            this.btnVerifyPasswd.Click += new System.EventHandler(this.btnVerifyPasswd_Click);
            // 
            // btnVerifyBoth
            // 
            this.btnVerifyBoth.Enabled = false;
            this.btnVerifyBoth.Location = new System.Drawing.Point(486, 183);
            this.btnVerifyBoth.Name = "btnVerifyBoth";
            this.btnVerifyBoth.Size = new System.Drawing.Size(105, 25);
            this.btnVerifyBoth.TabIndex = 15;
            this.btnVerifyBoth.Text = "Verify Both";
            this.btnVerifyBoth.UseVisualStyleBackColor = true;
            this.btnVerifyBoth.Click += new System.EventHandler(this.butVerifyBoth_Click);
            // 
            // btnCheckPassword
            // 
            this.btnCheckPassword.Location = new System.Drawing.Point(240, 80);
            this.btnCheckPassword.Name = "btnCheckPassword";
            this.btnCheckPassword.Size = new System.Drawing.Size(99, 25);
            this.btnCheckPassword.TabIndex = 4;
            this.btnCheckPassword.Text = "Check Password";
            this.btnCheckPassword.UseVisualStyleBackColor = true;
            this.btnCheckPassword.Click += new System.EventHandler(this.btnCheckPassword_Click);
            // 
            // butWhoAmI
            // 
            this.butWhoAmI.Enabled = false;
            this.butWhoAmI.Location = new System.Drawing.Point(486, 251);
            this.butWhoAmI.Name = "butWhoAmI";
            this.butWhoAmI.Size = new System.Drawing.Size(105, 25);
            this.butWhoAmI.TabIndex = 19;
            this.butWhoAmI.Text = "Get Client Partition";
            this.butWhoAmI.UseVisualStyleBackColor = true;
            this.butWhoAmI.Click += new System.EventHandler(this.btnWhoami_Click);
            // 
            // butSendSMS
            // 
            this.butSendSMS.Enabled = false;
            this.butSendSMS.Location = new System.Drawing.Point(604, 183);
            this.butSendSMS.Name = "butSendSMS";
            this.butSendSMS.Size = new System.Drawing.Size(99, 25);
            this.butSendSMS.TabIndex = 16;
            this.butSendSMS.Text = "Send SMS";
            this.butSendSMS.UseVisualStyleBackColor = true;
            this.butSendSMS.Click += new System.EventHandler(this.butSendSMS_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radDelete);
            this.groupBox2.Controls.Add(this.radPost);
            this.groupBox2.Controls.Add(this.radPut);
            this.groupBox2.Controls.Add(this.radGet);
            this.groupBox2.Location = new System.Drawing.Point(354, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(115, 109);
            this.groupBox2.TabIndex = 42;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "HTTP Metod";
            // 
            // radDelete
            // 
            this.radDelete.AutoSize = true;
            this.radDelete.Location = new System.Drawing.Point(10, 85);
            this.radDelete.Name = "radDelete";
            this.radDelete.Size = new System.Drawing.Size(56, 17);
            this.radDelete.TabIndex = 46;
            this.radDelete.Text = "Delete";
            this.radDelete.UseVisualStyleBackColor = true;
            // 
            // radPost
            // 
            this.radPost.AutoSize = true;
            this.radPost.Location = new System.Drawing.Point(10, 62);
            this.radPost.Name = "radPost";
            this.radPost.Size = new System.Drawing.Size(46, 17);
            this.radPost.TabIndex = 45;
            this.radPost.Text = "Post";
            this.radPost.UseVisualStyleBackColor = true;
            // 
            // radPut
            // 
            this.radPut.AutoSize = true;
            this.radPut.Location = new System.Drawing.Point(10, 39);
            this.radPut.Name = "radPut";
            this.radPut.Size = new System.Drawing.Size(41, 17);
            this.radPut.TabIndex = 44;
            this.radPut.Text = "Put";
            this.radPut.UseVisualStyleBackColor = true;
            // 
            // radGet
            // 
            this.radGet.AutoSize = true;
            this.radGet.Checked = true;
            this.radGet.Location = new System.Drawing.Point(10, 19);
            this.radGet.Name = "radGet";
            this.radGet.Size = new System.Drawing.Size(42, 17);
            this.radGet.TabIndex = 43;
            this.radGet.TabStop = true;
            this.radGet.Text = "Get";
            this.radGet.UseVisualStyleBackColor = true;
            // 
            // btnLstUnassigned
            // 
            this.btnLstUnassigned.Enabled = false;
            this.btnLstUnassigned.Location = new System.Drawing.Point(604, 47);
            this.btnLstUnassigned.Name = "btnLstUnassigned";
            this.btnLstUnassigned.Size = new System.Drawing.Size(99, 25);
            this.btnLstUnassigned.TabIndex = 8;
            this.btnLstUnassigned.Text = "List Unassigned";
            this.btnLstUnassigned.UseVisualStyleBackColor = true;
            this.btnLstUnassigned.Click += new System.EventHandler(this.btnListUnassigned_Click);
            // 
            // btnGetVersion
            // 
            this.btnGetVersion.Enabled = false;
            this.btnGetVersion.Location = new System.Drawing.Point(603, 13);
            this.btnGetVersion.Name = "btnGetVersion";
            this.btnGetVersion.Size = new System.Drawing.Size(99, 25);
            this.btnGetVersion.TabIndex = 6;
            this.btnGetVersion.Text = "Get API Version";
            this.btnGetVersion.UseVisualStyleBackColor = true;
            this.btnGetVersion.Click += new System.EventHandler(this.btnGetVersion_Click);
            // 
            // grpUserType
            // 
            this.grpUserType.Controls.Add(this.label9);
            this.grpUserType.Controls.Add(this.radioButtonRaw);
            this.grpUserType.Controls.Add(this.radioButtonAd);
            this.grpUserType.Controls.Add(this.txtUserType);
            this.grpUserType.Location = new System.Drawing.Point(356, 119);
            this.grpUserType.Name = "grpUserType";
            this.grpUserType.Size = new System.Drawing.Size(114, 111);
            this.grpUserType.TabIndex = 3;
            this.grpUserType.TabStop = false;
            this.grpUserType.Text = "Mode";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 63);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 13);
            this.label9.TabIndex = 48;
            this.label9.Text = "Default domain";
            // 
            // radioButtonRaw
            // 
            this.radioButtonRaw.AutoSize = true;
            this.radioButtonRaw.Location = new System.Drawing.Point(9, 20);
            this.radioButtonRaw.Name = "radioButtonRaw";
            this.radioButtonRaw.Size = new System.Drawing.Size(76, 17);
            this.radioButtonRaw.TabIndex = 0;
            this.radioButtonRaw.TabStop = true;
            this.radioButtonRaw.Text = "Raw mode";
            this.radioButtonRaw.UseVisualStyleBackColor = true;
            this.radioButtonRaw.CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
            // 
            // radioButtonAd
            // 
            this.radioButtonAd.AutoSize = true;
            this.radioButtonAd.Location = new System.Drawing.Point(9, 41);
            this.radioButtonAd.Name = "radioButtonAd";
            this.radioButtonAd.Size = new System.Drawing.Size(69, 17);
            this.radioButtonAd.TabIndex = 1;
            this.radioButtonAd.TabStop = true;
            this.radioButtonAd.Text = "AD mode";
            this.radioButtonAd.UseVisualStyleBackColor = true;
            this.radioButtonAd.CheckedChanged += new System.EventHandler(this.radioButtons_CheckedChanged);
            // 
            // txtUserType
            // 
            this.txtUserType.Location = new System.Drawing.Point(7, 82);
            this.txtUserType.MaxLength = 64;
            this.txtUserType.Name = "txtUserType";
            this.txtUserType.Size = new System.Drawing.Size(99, 20);
            this.txtUserType.TabIndex = 2;
            this.txtUserType.Text = "raw";
            this.txtUserType.TextChanged += new System.EventHandler(this.txtUserType_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 193);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(76, 13);
            this.label10.TabIndex = 48;
            this.label10.Text = "Data Partitions";
            // 
            // lblServerResponse
            // 
            this.lblServerResponse.AutoSize = true;
            this.lblServerResponse.Location = new System.Drawing.Point(12, 424);
            this.lblServerResponse.Name = "lblServerResponse";
            this.lblServerResponse.Size = new System.Drawing.Size(89, 13);
            this.lblServerResponse.TabIndex = 49;
            this.lblServerResponse.Text = "Server Response";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(447, 426);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 13);
            this.label8.TabIndex = 50;
            this.label8.Text = "Tokens";
            // 
            // btnVerifyOtp
            // 
            this.btnVerifyOtp.Enabled = false;
            this.btnVerifyOtp.Location = new System.Drawing.Point(604, 149);
            this.btnVerifyOtp.Name = "btnVerifyOtp";
            this.btnVerifyOtp.Size = new System.Drawing.Size(99, 25);
            this.btnVerifyOtp.TabIndex = 14;
            this.btnVerifyOtp.Text = "Verify OTP";
            this.btnVerifyOtp.UseVisualStyleBackColor = true;
            this.btnVerifyOtp.Click += new System.EventHandler(this.btnVerifyOtp_Click);
            // 
            // lstPartitions
            // 
            this.lstPartitions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstPartitions.HideSelection = false;
            this.lstPartitions.Location = new System.Drawing.Point(13, 209);
            this.lstPartitions.MultiSelect = false;
            this.lstPartitions.Name = "lstPartitions";
            this.lstPartitions.Size = new System.Drawing.Size(328, 147);
            this.lstPartitions.TabIndex = 51;
            this.lstPartitions.UseCompatibleStateImageBehavior = false;
            this.lstPartitions.View = System.Windows.Forms.View.Details;
            this.lstPartitions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPartitions_KeyUp);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "CN";
            this.columnHeader2.Width = 450;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 400;
            // 
            // btnDeleteUnassigned
            // 
            this.btnDeleteUnassigned.Enabled = false;
            this.btnDeleteUnassigned.Location = new System.Drawing.Point(486, 285);
            this.btnDeleteUnassigned.Name = "btnDeleteUnassigned";
            this.btnDeleteUnassigned.Size = new System.Drawing.Size(105, 25);
            this.btnDeleteUnassigned.TabIndex = 52;
            this.btnDeleteUnassigned.Text = "Delete Unassigned";
            this.btnDeleteUnassigned.UseVisualStyleBackColor = true;
            this.btnDeleteUnassigned.Click += new System.EventHandler(this.btnDeleteUnassigned_Click);
            // 
            // btnSetPin
            // 
            this.btnSetPin.Enabled = false;
            this.btnSetPin.Location = new System.Drawing.Point(604, 285);
            this.btnSetPin.Name = "btnSetPin";
            this.btnSetPin.Size = new System.Drawing.Size(100, 25);
            this.btnSetPin.TabIndex = 53;
            this.btnSetPin.Text = "Set PIN";
            this.btnSetPin.UseVisualStyleBackColor = true;
            this.btnSetPin.Click += new System.EventHandler(this.btnSetPin_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(232, 151);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(25, 13);
            this.label7.TabIndex = 54;
            this.label7.Text = "PIN";
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(263, 148);
            this.txtPin.MaxLength = 8;
            this.txtPin.Name = "txtPin";
            this.txtPin.Size = new System.Drawing.Size(75, 20);
            this.txtPin.TabIndex = 55;
            // 
            // grpVerify
            // 
            this.grpVerify.Controls.Add(this.txtVerifyCompleted);
            this.grpVerify.Controls.Add(this.label12);
            this.grpVerify.Controls.Add(this.label11);
            this.grpVerify.Controls.Add(this.cntVerifyCount);
            this.grpVerify.Location = new System.Drawing.Point(354, 236);
            this.grpVerify.Name = "grpVerify";
            this.grpVerify.Size = new System.Drawing.Size(115, 120);
            this.grpVerify.TabIndex = 56;
            this.grpVerify.TabStop = false;
            this.grpVerify.Text = "Verify Count";
            // 
            // txtVerifyCompleted
            // 
            this.txtVerifyCompleted.Location = new System.Drawing.Point(11, 86);
            this.txtVerifyCompleted.Name = "txtVerifyCompleted";
            this.txtVerifyCompleted.ReadOnly = true;
            this.txtVerifyCompleted.Size = new System.Drawing.Size(93, 20);
            this.txtVerifyCompleted.TabIndex = 57;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(57, 13);
            this.label12.TabIndex = 58;
            this.label12.Text = "Completed";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 24);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(59, 13);
            this.label11.TabIndex = 57;
            this.label11.Text = "Requested";
            // 
            // cntVerifyCount
            // 
            this.cntVerifyCount.Location = new System.Drawing.Point(11, 40);
            this.cntVerifyCount.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.cntVerifyCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.cntVerifyCount.Name = "cntVerifyCount";
            this.cntVerifyCount.Size = new System.Drawing.Size(93, 20);
            this.cntVerifyCount.TabIndex = 0;
            this.cntVerifyCount.ThousandsSeparator = true;
            this.cntVerifyCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtUsername
            // 
            this.txtUsername.Cue = null;
            this.txtUsername.Location = new System.Drawing.Point(87, 12);
            this.txtUsername.MaxLength = 256;
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(251, 20);
            this.txtUsername.TabIndex = 0;
            // 
            // btnGetLicense
            // 
            this.btnGetLicense.Enabled = false;
            this.btnGetLicense.Location = new System.Drawing.Point(486, 319);
            this.btnGetLicense.Name = "btnGetLicense";
            this.btnGetLicense.Size = new System.Drawing.Size(105, 25);
            this.btnGetLicense.TabIndex = 57;
            this.btnGetLicense.Text = "Get License Status";
            this.btnGetLicense.UseVisualStyleBackColor = true;
            this.btnGetLicense.Click += new System.EventHandler(this.btnGetLicense_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 753);
            this.Controls.Add(this.btnGetLicense);
            this.Controls.Add(this.grpVerify);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnSetPin);
            this.Controls.Add(this.btnDeleteUnassigned);
            this.Controls.Add(this.lstPartitions);
            this.Controls.Add(this.btnVerifyOtp);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblServerResponse);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.grpUserType);
            this.Controls.Add(this.btnGetVersion);
            this.Controls.Add(this.btnLstUnassigned);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.butSendSMS);
            this.Controls.Add(this.butWhoAmI);
            this.Controls.Add(this.btnVerifyBoth);
            this.Controls.Add(this.btnVerifyPasswd);
            this.Controls.Add(this.txtPasswd);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.butEnableToken);
            this.Controls.Add(this.butDisableToken);
            this.Controls.Add(this.butCloseSession);
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.txtTokenLink);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtAPIResult);
            this.Controls.Add(this.butInitializeAPI);
            this.Controls.Add(this.txtPhoneNumber);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCheckPassword);
            this.Controls.Add(this.butCreateSoftToken);
            this.Controls.Add(this.butUnassignToken);
            this.Controls.Add(this.butAssignToken);
            this.Controls.Add(this.txtOTP);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTokenGUID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listboxTokens);
            this.Controls.Add(this.butListTokens);
            this.Controls.Add(this.txtUsername);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "API Test Utility";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpUserType.ResumeLayout(false);
            this.grpUserType.PerformLayout();
            this.grpVerify.ResumeLayout(false);
            this.grpVerify.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cntVerifyCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private GalteMex.CSharpAPI.CueTextBox txtUsername;
        private System.Windows.Forms.Button butListTokens;
        private System.Windows.Forms.ListBox listboxTokens;
        private System.Windows.Forms.TextBox txtTokenGUID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtOTP;
        private System.Windows.Forms.Button butAssignToken;
        private System.Windows.Forms.Button butUnassignToken;
        private System.Windows.Forms.Button butCreateSoftToken;
        private System.Windows.Forms.TextBox txtPhoneNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butInitializeAPI;
        private System.Windows.Forms.TextBox txtAPIResult;
        private System.Windows.Forms.TextBox txtTokenLink;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.Button butCloseSession;
        private System.Windows.Forms.Button butDisableToken;
        private System.Windows.Forms.Button butEnableToken;
        private System.Windows.Forms.TextBox txtPasswd;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnVerifyPasswd;
        private System.Windows.Forms.Button btnVerifyBoth;
        private System.Windows.Forms.Button btnCheckPassword;
        private System.Windows.Forms.Button butWhoAmI;
        private System.Windows.Forms.Button butSendSMS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radDelete;
        private System.Windows.Forms.RadioButton radPost;
        private System.Windows.Forms.RadioButton radPut;
        private System.Windows.Forms.RadioButton radGet;
        private System.Windows.Forms.Button btnLstUnassigned;
        private System.Windows.Forms.Button btnGetVersion;
        private System.Windows.Forms.GroupBox grpUserType;
        private System.Windows.Forms.TextBox txtUserType;
        private System.Windows.Forms.RadioButton radioButtonRaw;
        private System.Windows.Forms.RadioButton radioButtonAd;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblServerResponse;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnVerifyOtp;
        private System.Windows.Forms.ListView lstPartitions;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnDeleteUnassigned;
        private System.Windows.Forms.Button btnSetPin;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtPin;
        private System.Windows.Forms.GroupBox grpVerify;
        private System.Windows.Forms.NumericUpDown cntVerifyCount;
        private System.Windows.Forms.TextBox txtVerifyCompleted;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnGetLicense;
    }
}
