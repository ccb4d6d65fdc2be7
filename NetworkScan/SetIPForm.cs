/*
 * Dialog for editing a network address set. The constructor fills the IP, mask and gateway boxes,
 * and the user then confirms or cancels. OK validates the text with IPAddress.TryParse and, only
 * when every check passes, copies the box text into the public properties and closes with
 * DialogResult.OK; Cancel closes with DialogResult.Cancel. Callers should read the properties only
 * after ShowDialog returns OK, since they stay null otherwise. Enter and Esc map to the two
 * buttons through AcceptButton and CancelButton.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Ports;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace NetworkScan
{
    class SetIPForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label txtIPAddress;
        private Label txtSubnetMask;
        private Label txtDefaultGateway;
        private Label txtDNSAddress;
        private TextBox txbIPAddress;
        private TextBox txbSubnetmask;
        private TextBox txbDefaultGateway;
        private TextBox txbDNSAddress;
        private Button btnOK;
        private Button btnCancel;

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
            this.txtIPAddress = new System.Windows.Forms.Label();
            this.txtSubnetMask = new System.Windows.Forms.Label();
            this.txtDefaultGateway = new System.Windows.Forms.Label();
            this.txtDNSAddress = new System.Windows.Forms.Label();
            this.txbIPAddress = new System.Windows.Forms.TextBox();
            this.txbSubnetmask = new System.Windows.Forms.TextBox();
            this.txbDefaultGateway = new System.Windows.Forms.TextBox();
            this.txbDNSAddress = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.AutoSize = true;
            this.txtIPAddress.Location = new System.Drawing.Point(16, 19);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(58, 13);
            this.txtIPAddress.TabIndex = 0;
            this.txtIPAddress.Text = "IP Address";
            // 
            // txtSubnetMask
            // 
            this.txtSubnetMask.AutoSize = true;
            this.txtSubnetMask.Location = new System.Drawing.Point(16, 45);
            this.txtSubnetMask.Name = "txtSubnetMask";
            this.txtSubnetMask.Size = new System.Drawing.Size(66, 13);
            this.txtSubnetMask.TabIndex = 1;
            this.txtSubnetMask.Text = "Subnetmask";
            // 
            // txtDefaultGateway
            // 
            this.txtDefaultGateway.AutoSize = true;
            this.txtDefaultGateway.Location = new System.Drawing.Point(16, 71);
            this.txtDefaultGateway.Name = "txtDefaultGateway";
            this.txtDefaultGateway.Size = new System.Drawing.Size(86, 13);
            this.txtDefaultGateway.TabIndex = 2;
            this.txtDefaultGateway.Text = "Default Gateway";
            // 
            // txtDNSAddress
            // 
            this.txtDNSAddress.AutoSize = true;
            this.txtDNSAddress.Location = new System.Drawing.Point(16, 97);
            this.txtDNSAddress.Name = "txtDNSAddress";
            this.txtDNSAddress.Size = new System.Drawing.Size(64, 13);
            this.txtDNSAddress.TabIndex = 3;
            this.txtDNSAddress.Text = "DNS Server";
            // 
            // txbIPAddress
            // 
            this.txbIPAddress.Location = new System.Drawing.Point(129, 16);
            this.txbIPAddress.Name = "txbIPAddress";
            this.txbIPAddress.Size = new System.Drawing.Size(134, 20);
            this.txbIPAddress.TabIndex = 4;
            // 
            // txbSubnetmask
            // 
            this.txbSubnetmask.Location = new System.Drawing.Point(129, 42);
            this.txbSubnetmask.Name = "txbSubnetmask";
            this.txbSubnetmask.Size = new System.Drawing.Size(134, 20);
            this.txbSubnetmask.TabIndex = 5;
            // 
            // txbDefaultGateway
            // 
            this.txbDefaultGateway.Location = new System.Drawing.Point(129, 68);
            this.txbDefaultGateway.Name = "txbDefaultGateway";
            this.txbDefaultGateway.Size = new System.Drawing.Size(134, 20);
            this.txbDefaultGateway.TabIndex = 6;
            // 
            // txbDNSAddress
            // 
            this.txbDNSAddress.Location = new System.Drawing.Point(129, 94);
            this.txbDNSAddress.Name = "txbDNSAddress";
            this.txbDNSAddress.Size = new System.Drawing.Size(134, 20);
            this.txbDNSAddress.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(61, 135);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(142, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SetIPForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(274, 170);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txbDNSAddress);
            this.Controls.Add(this.txbDefaultGateway);
            this.Controls.Add(this.txbSubnetmask);
            this.Controls.Add(this.txbIPAddress);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.txtSubnetMask);
            this.Controls.Add(this.txtDefaultGateway);
            this.Controls.Add(this.txtDNSAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetIPForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set IP Address";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// These stay null until OK succeeds, and then they hold the text as typed, not normalized
        /// addresses.
        /// </summary>
        public string IPAddress { get; set; }
        public string Subnetmask { get; set; }
        public string GatewayAddress { get; set; }

        public string DNSServer { get; set; }

        public SetIPForm(string ipAddress, string subnetmask, string gatewayAddress)
        {
            InitializeComponent();
            txbIPAddress.Text = ipAddress;
            txbSubnetmask.Text = subnetmask;
            txbDefaultGateway.Text = gatewayAddress;

            // The DNS box always starts empty because the constructor takes no argument for it.
            txbDNSAddress.Text = "";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
 
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure shows a message and returns,
        /// leaving the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            System.Net.IPAddress ipAddr;
            if (!System.Net.IPAddress.TryParse(txbIPAddress.Text, out ipAddr))
            {
                MessageBox.Show("Please enter a valid IP Address!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            System.Net.IPAddress subnetmaskAddr, gatewayAddr;
            // An invalid gateway is not reported but blanked, so it is saved as an empty string,
            // and it stays blanked even if a later check fails.
            if (!txbDefaultGateway.Text.Equals(String.Empty) && !System.Net.IPAddress.TryParse(txbDefaultGateway.Text, out gatewayAddr))
            {
                txbDefaultGateway.Text = "";
            }

            if (!System.Net.IPAddress.TryParse(txbSubnetmask.Text, out subnetmaskAddr))
            {
                MessageBox.Show("Please enter a valid Subnetmask!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            System.Net.IPAddress dnsAddr;
            // DNS is optional: empty text passes, but non-empty text must parse.
            if (!txbDNSAddress.Text.Equals(String.Empty) && !System.Net.IPAddress.TryParse(txbDNSAddress.Text, out dnsAddr))
            {
                MessageBox.Show("Please enter a valid DNS Server!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            IPAddress = txbIPAddress.Text;
            Subnetmask = txbSubnetmask.Text;
            GatewayAddress = txbDefaultGateway.Text;
            DNSServer = txbDNSAddress.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
