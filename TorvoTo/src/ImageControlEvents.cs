/*
 * Defines two event-argument classes and their delegates: one passes a dropped file's path to a
 * handler that returns a bool, the other passes a zoom scale to a handler with no result.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TorvoTo;
using PlugInBase;
using TorvoTo.Properties;

namespace TorvoTo
{
    public class FileDroppedEventArgs : EventArgs
    {
        /// <summary>
        /// Stays null until FileName is set, so handlers can receive a null path.
        /// </summary>
        private string filePath;

        public FileDroppedEventArgs()
            : base()
        {

        }

        public string FileName
        {
            get
            {
                return this.filePath;
            }
            set
            {
                this.filePath = value;
            }
        }
    }
    /// <summary>
    /// Handles a file dropped on the image area; returns true when the file could be processed.
    /// </summary>
    public delegate bool FileDroppedEventHandler(object sender, FileDroppedEventArgs args);

    public class ScaleChangedEventArgs : EventArgs
    {
        private float zoomScale;
        
        public ScaleChangedEventArgs()
            : base()
        {
            // Starts at zero, so an unset ZoomScale reads as 0 rather than a usable scale.
            this.zoomScale = 0.0f;
        }

        public float ZoomScale
        {
            get
            {
                return this.zoomScale;
            }
            set
            {
                this.zoomScale = value;
            }
        }
    }
    public delegate void ScaleChangedEventHandler(object sender, ScaleChangedEventArgs args);
}
