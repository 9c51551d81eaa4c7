using System;

using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// Manage the display of the system wait cursor using a using block.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        /// <summary>
        /// create an instance when you enter a using block to restore the default cursor upon exiting.
        /// <code>using (new WaitCursor())
        /// {...}
        /// </code>
        /// </summary>
        public WaitCursor()
        {
            // Cursor.Current lasts only while the UI thread is busy. Once messages are processed
            // again, the control's own cursor returns.
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Restore the default cursor.
        /// </summary>
        public void Dispose()
        {
            // Always restores the default cursor rather than the previous one, so with nested
            // instances the first Dispose ends the wait cursor.
            Cursor.Current = Cursors.Default;
        }
    }
}
