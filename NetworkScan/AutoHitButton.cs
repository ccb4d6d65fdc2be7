/*
 * Serializable record of a button caption, a command string and an integer interval; it holds no
 * logic.
 */
using System;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;

namespace NetworkScan
{   
    [Serializable]
    class AutoHitButton
    {
        public string BtnText { get; set; }
        public string Command { get; set; }

        public int AutoHitInterval { get; set; }
    }
}
