using System;
using System.Windows.Forms;

namespace NetworkScan
{
    /// <summary> 
    /// Class to add new Buttons to the Display 
    /// </summary>
    // Dialog Form which is shown, if one clicks on an empty position of the Device Table
    internal partial class AddButtonForm : Form    
    {
        // Created Button
        internal AutoHitButton AHButton { get; set; }

        public AddButtonForm(string command, string text, int autoHitInterval)
        {
            InitializeComponent();
            txbCommand.Text = command;
            txbText.Text = text;
            txbAutoHit.Text = autoHitInterval.ToString();

            // If all three entry fields are filled (clicked on an existing button) 
            // the delete option has to be enabled 
            if (txbCommand.Text != String.Empty && txbText.Text != String.Empty && txbAutoHit.Text != String.Empty)
            {
                btnDelete.Enabled = true;
            }
        }
        /// <summary> 
        /// Form load event
        /// </summary> 
        private void AddButtonForm_Load(object sender, EventArgs e)
        {

        }

        #region Click EventHandlers of the buttons
        /// <summary> 
        /// Button cancel was clicked: Cancel adding a button 
        /// </summary> 
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary> 
        /// Button OK was clicked: Create a new button (if the fields show content the user has to enter)
        /// </summary> 
        private void btnOK_Click(object sender, EventArgs e)
        {
            int autoHitInterval;

            // The interval is in ms. Any integer text passes, including zero and negative values.
            if (!int.TryParse(txbAutoHit.Text, out autoHitInterval))
            {
                MessageBox.Show("Please enter a valid Auto Hit Interval!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txbAutoHit.Focus();
                return;
            }
            // The checks run in order (interval, command, text), so only the first empty or
            // invalid field is reported and focused.
            if (txbCommand.Text.Equals(String.Empty))
            {
                MessageBox.Show("Please enter Command!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txbCommand.Focus();
                return;
            }
            if (txbText.Text.Equals(String.Empty))
            {
                MessageBox.Show("Please enter a Text!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txbText.Focus();
                return;
            }

            // AHButton stays null unless every check above passed and the result is OK.
            AHButton = new AutoHitButton { BtnText = txbText.Text, Command = txbCommand.Text, AutoHitInterval = autoHitInterval };
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary> 
        /// Button Delete Option was clicked: Delete clicked button (if it was an existing one opened for editing) 
        /// </summary> 
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Abort is the result that means delete. Cancel and OK keep their usual meaning.
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }
        #endregion
    }
}
