namespace NetworkScan
{
    partial class AddButtonForm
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
            this.txtText = new System.Windows.Forms.Label();
            this.txtCommand = new System.Windows.Forms.Label();
            this.txtAutoHit = new System.Windows.Forms.Label();
            this.txbText = new System.Windows.Forms.TextBox();
            this.txbCommand = new System.Windows.Forms.TextBox();
            this.txbAutoHit = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtAutoInterval = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.AutoSize = true;
            this.txtText.Location = new System.Drawing.Point(22, 12);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(28, 13);
            this.txtText.TabIndex = 0;
            this.txtText.Text = "Text";
            // 
            // txtCommand
            // 
            this.txtCommand.AutoSize = true;
            this.txtCommand.Location = new System.Drawing.Point(22, 38);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(54, 13);
            this.txtCommand.TabIndex = 1;
            this.txtCommand.Text = "Command";
            // 
            // txtAutoHit
            // 
            this.txtAutoHit.AutoSize = true;
            this.txtAutoHit.Location = new System.Drawing.Point(22, 64);
            this.txtAutoHit.Name = "txtAutoHit";
            this.txtAutoHit.Size = new System.Drawing.Size(83, 13);
            this.txtAutoHit.TabIndex = 2;
            this.txtAutoHit.Text = "Auto Hit Interval";
            // 
            // txbText
            // 
            this.txbText.Location = new System.Drawing.Point(111, 9);
            this.txbText.Name = "txbText";
            this.txbText.Size = new System.Drawing.Size(253, 20);
            this.txbText.TabIndex = 3;
            // 
            // txbCommand
            // 
            this.txbCommand.Location = new System.Drawing.Point(111, 35);
            this.txbCommand.Name = "txbCommand";
            this.txbCommand.Size = new System.Drawing.Size(253, 20);
            this.txbCommand.TabIndex = 4;
            // 
            // txbAutoHit
            // 
            this.txbAutoHit.Location = new System.Drawing.Point(111, 61);
            this.txbAutoHit.Name = "txbAutoHit";
            this.txbAutoHit.Size = new System.Drawing.Size(229, 20);
            this.txbAutoHit.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(145, 101);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(64, 101);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // txtAutoInterval
            // 
            this.txtAutoInterval.AutoSize = true;
            this.txtAutoInterval.Location = new System.Drawing.Point(344, 64);
            this.txtAutoInterval.Name = "txtAutoInterval";
            this.txtAutoInterval.Size = new System.Drawing.Size(20, 13);
            this.txtAutoInterval.TabIndex = 12;
            this.txtAutoInterval.Text = "ms";
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(226, 101);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(97, 23);
            this.btnDelete.TabIndex = 13;
            this.btnDelete.Text = "Delete Button";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // AddButtonForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(386, 136);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtAutoInterval);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txbAutoHit);
            this.Controls.Add(this.txbCommand);
            this.Controls.Add(this.txbText);
            this.Controls.Add(this.txtAutoHit);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.txtText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddButtonForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Button";
            this.Load += new System.EventHandler(this.AddButtonForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label txtText;
        private System.Windows.Forms.Label txtCommand;
        private System.Windows.Forms.Label txtAutoHit;
        private System.Windows.Forms.TextBox txbText;
        private System.Windows.Forms.TextBox txbCommand;
        private System.Windows.Forms.TextBox txbAutoHit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label txtAutoInterval;
        private System.Windows.Forms.Button btnDelete;
    };
}
