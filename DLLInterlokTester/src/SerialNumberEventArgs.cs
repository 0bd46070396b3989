using System;

namespace DLLInterlokTester
{
    /// <summary>
    /// Information about a serial number.
    /// </summary>
    public class SerialNumberEventArgs : EventArgs
    {
        /// <summary>
        /// Starts empty so the getter never returns null unless a caller sets null.
        /// </summary>
        private string serialNumber = "";

        /// <summary>
        /// Parameterless so the serial number can be set after construction.
        /// </summary>
        public SerialNumberEventArgs()
        {
        }

        /// <summary>
        /// The serial number.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = value;
            }
        }
    }
}
