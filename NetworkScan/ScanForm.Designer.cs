namespace NetworkScan
{
    partial class ScanForm
    {
        /// <summary> 
        /// Required designer variable. 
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
            this.components = new System.ComponentModel.Container();
            this.dgvDevices = new DBDGV();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colApplicationName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPv4Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSubnetmask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGatewayAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMACAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIPv6Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colErrorInScan = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.chkIPv6 = new System.Windows.Forms.CheckBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnIdentify = new System.Windows.Forms.Button();
            this.btnSetIP = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlAdmin = new System.Windows.Forms.Panel();
            this.txbTraceCommand = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.txbTrace = new System.Windows.Forms.TextBox();
            this.flpAutoHit = new System.Windows.Forms.FlowLayoutPanel();
            this.tmrTrace = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).BeginInit();
            this.pnlAdmin.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvDevices
            // 
            this.dgvDevices.AllowUserToAddRows = false;
            this.dgvDevices.AllowUserToDeleteRows = false;
            this.dgvDevices.AutoGenerateColumns = false;
            this.dgvDevices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSerialNumber,
            this.colApplicationName,
            this.colIPv4Address,
            this.colSubnetmask,
            this.colGatewayAddress,
            this.colMACAddress,
            this.colIPv6Address,
            this.colErrorInScan});
            this.dgvDevices.Location = new System.Drawing.Point(12, 12);
            this.dgvDevices.MultiSelect = true;
            this.dgvDevices.Name = "dgvDevices";
            this.dgvDevices.ReadOnly = true;
            this.dgvDevices.RowHeadersVisible = false;
            this.dgvDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDevices.Size = new System.Drawing.Size(776, 220);
            this.dgvDevices.TabIndex = 0;
            this.dgvDevices.SelectionChanged += new System.EventHandler(this.dgvDevices_SelectionChanged);
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.DataPropertyName = "SerialNumber";
            this.colSerialNumber.HeaderText = "Serial Number";
            this.colSerialNumber.Name = "colSerialNumber";
            // 
            // colApplicationName
            // 
            this.colApplicationName.DataPropertyName = "OriginalApplicationName";
            this.colApplicationName.HeaderText = "Application";
            this.colApplicationName.Name = "colApplicationName";
            // 
            // colIPv4Address
            // 
            this.colIPv4Address.DataPropertyName = "IPv4Address";
            this.colIPv4Address.HeaderText = "IP Address";
            this.colIPv4Address.Name = "colIPv4Address";
            // 
            // colSubnetmask
            // 
            this.colSubnetmask.DataPropertyName = "Subnetmask";
            this.colSubnetmask.HeaderText = "Subnetmask";
            this.colSubnetmask.Name = "colSubnetmask";
            // 
            // colGatewayAddress
            // 
            this.colGatewayAddress.DataPropertyName = "GatewayAddress";
            this.colGatewayAddress.HeaderText = "Gateway";
            this.colGatewayAddress.Name = "colGatewayAddress";
            // 
            // colMACAddress
            // 
            this.colMACAddress.DataPropertyName = "MACAddress";
            this.colMACAddress.HeaderText = "MAC Address";
            this.colMACAddress.Name = "colMACAddress";
            // 
            // colIPv6Address
            // 
            this.colIPv6Address.DataPropertyName = "IPv6Address";
            this.colIPv6Address.HeaderText = "IPv6 Address";
            this.colIPv6Address.Name = "colIPv6Address";
            // 
            // colErrorInScan
            // 
            this.colErrorInScan.DataPropertyName = "ErrorInScan";
            this.colErrorInScan.HeaderText = "Error";
            this.colErrorInScan.Name = "colErrorInScan";
            // 
            // chkIPv6
            // 
            this.chkIPv6.AutoSize = true;
            this.chkIPv6.Location = new System.Drawing.Point(12, 246);
            this.chkIPv6.Name = "chkIPv6";
            this.chkIPv6.Size = new System.Drawing.Size(48, 17);
            this.chkIPv6.TabIndex = 1;
            this.chkIPv6.Text = "IPv6";
            this.chkIPv6.UseVisualStyleBackColor = true;
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(70, 242);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(75, 23);
            this.btnScan.TabIndex = 2;
            this.btnScan.Text = "Scan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnIdentify
            // 
            this.btnIdentify.Location = new System.Drawing.Point(151, 242);
            this.btnIdentify.Name = "btnIdentify";
            this.btnIdentify.Size = new System.Drawing.Size(75, 23);
            this.btnIdentify.TabIndex = 3;
            this.btnIdentify.Text = "Identify";
            this.btnIdentify.UseVisualStyleBackColor = true;
            this.btnIdentify.Click += new System.EventHandler(this.btnIdentify_Click);
            // 
            // btnSetIP
            // 
            this.btnSetIP.Location = new System.Drawing.Point(232, 242);
            this.btnSetIP.Name = "btnSetIP";
            this.btnSetIP.Size = new System.Drawing.Size(75, 23);
            this.btnSetIP.TabIndex = 4;
            this.btnSetIP.Text = "Set IP";
            this.btnSetIP.UseVisualStyleBackColor = true;
            this.btnSetIP.Click += new System.EventHandler(this.btnSetIP_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(632, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(713, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlAdmin
            // 
            this.pnlAdmin.Controls.Add(this.txbTraceCommand);
            this.pnlAdmin.Controls.Add(this.btnSend);
            this.pnlAdmin.Controls.Add(this.txbTrace);
            this.pnlAdmin.Controls.Add(this.flpAutoHit);
            this.pnlAdmin.Location = new System.Drawing.Point(0, 275);
            this.pnlAdmin.Name = "pnlAdmin";
            this.pnlAdmin.Size = new System.Drawing.Size(800, 245);
            this.pnlAdmin.TabIndex = 7;
            // 
            // txbTraceCommand
            // 
            this.txbTraceCommand.Location = new System.Drawing.Point(12, 3);
            this.txbTraceCommand.Name = "txbTraceCommand";
            this.txbTraceCommand.Size = new System.Drawing.Size(695, 20);
            this.txbTraceCommand.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(713, 1);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txbTrace
            // 
            this.txbTrace.Location = new System.Drawing.Point(12, 30);
            this.txbTrace.Multiline = true;
            this.txbTrace.Name = "txbTrace";
            this.txbTrace.ReadOnly = true;
            this.txbTrace.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbTrace.Size = new System.Drawing.Size(776, 140);
            this.txbTrace.TabIndex = 2;
            // 
            // flpAutoHit
            // 
            this.flpAutoHit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flpAutoHit.Location = new System.Drawing.Point(12, 178);
            this.flpAutoHit.Name = "flpAutoHit";
            this.flpAutoHit.Size = new System.Drawing.Size(776, 60);
            this.flpAutoHit.TabIndex = 3;
            this.flpAutoHit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.flpAutoHit_MouseClick);
            // 
            // tmrTrace
            // 
            this.tmrTrace.Tick += new System.EventHandler(this.tmrTrace_Tick);
            // 
            // ScanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(800, 520);
            this.Controls.Add(this.pnlAdmin);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSetIP);
            this.Controls.Add(this.btnIdentify);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.chkIPv6);
            this.Controls.Add(this.dgvDevices);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Network Scan";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScanForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).EndInit();
            this.pnlAdmin.ResumeLayout(false);
            this.pnlAdmin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DBDGV dgvDevices;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colApplicationName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIPv4Address;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSubnetmask;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGatewayAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMACAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIPv6Address;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colErrorInScan;
        private System.Windows.Forms.CheckBox chkIPv6;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnIdentify;
        private System.Windows.Forms.Button btnSetIP;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlAdmin;
        private System.Windows.Forms.TextBox txbTraceCommand;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txbTrace;
        private System.Windows.Forms.FlowLayoutPanel flpAutoHit;
        private System.Windows.Forms.Timer tmrTrace;
    };
}
