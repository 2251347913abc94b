using System;
using System.Windows.Forms;

namespace DraviLix
{
    /// <summary>
    /// Allows the integration of WinForms with Revit UI.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
