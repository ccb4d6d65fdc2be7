using System.Windows.Forms;

namespace NetworkScan
{
    /// <summary> 
    ///  Datagrid View with the DoubleBuffered option set
    /// </summary> 
    // This form is necessary, because the "DoubleBuffered" option can only be set as a "protected" option 
    class DBDGV : DataGridView
    {
        #region Initialize datafrid view with double buffering
        public DBDGV()
        {
            // Set in the constructor, so buffering is already active before the grid first paints.
            this.DoubleBuffered = true;
        }
        #endregion
    }
}
