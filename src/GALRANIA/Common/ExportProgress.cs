/*
 * Shows export progress in a separate helper process and closes it again. Show looks for a
 * top-level window titled CB_Progress whose owning process is also named CB_Progress. When there
 * is none, it starts CB_Progress.exe from the application folder and polls for up to about 30
 * seconds. It then sends the text to that window as UTF-8 bytes in a WM_COPYDATA message. Close
 * walks the same top-level windows and sends each match a message registered under
 * CB_Progress_Close, and all window lookups read titles through timed messages so a hung window
 * cannot stall a scan.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace GALRANIA.Common
{
    class ExportProgress
    {
        #region Windows API Constants and Structure
        /// <summary>
        /// Values for GetWindow's uCmd; Child on the desktop window yields the first top-level
        /// window, and Next then steps through its siblings.
        /// </summary>
        [Flags]
        public enum GetWindowMode : uint
        {
            First       = 0x00000000,
            Last        = 0x00000001,
            Next        = 0x00000002,
            Previous    = 0x00000003,
            Owner       = 0x00000004,
            Child       = 0x00000005,
        }

        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout that WM_COPYDATA carries: an integer tag, a byte
        /// count and a pointer to the bytes.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr   dwData;
            public int      cbData;
            public IntPtr   lpData;
        }

        const int WM_GETTEXT        = 0x000D;
        const int WM_GETTEXTLENGTH  = 0x000E;
        /// <summary>
        /// Makes SendMessageTimeout return without waiting out the timeout when the receiving
        /// window appears hung.
        /// </summary>
        const int SMTO_ABORTIFHUNG  = 0x0002;
        const uint WM_COPYDATA      = 0x004A;
        #endregion

        /// <summary>
        /// RegisterWindowMessage gives every process the same id for the same string, so the helper
        /// and this class agree on the close message at run time.
        /// </summary>
        private static readonly uint    WM_RCV_CLOSE        = RegisterWindowMessage("CB_Progress_Close");

        [DllImport("user32.dll")]
        private static extern uint RegisterWindowMessage(string lpString);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, GetWindowMode uCmd);

        [DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd,out int lpProcessId);

        [DllImport("user32")]
        private static extern int SendMessageTimeout(IntPtr hwnd, uint uMsg, uint wParam, StringBuilder lParam, uint fuFlags, uint uTimeout, IntPtr lpdwResult);

        [DllImport("user32.dll")]
        private static extern int SendMessageTimeout(IntPtr hWnd, uint uMsg, uint wParam, StringBuilder lParam, uint fuFlags, uint uTimeout, out int lpdwResult);

        /// <summary>
        /// settings reaches the helper's command line only when the helper is started here, while
        /// text is sent on every call, so repeated calls update one running window.
        /// </summary>
        internal static void Show(string settings, string text)
        {
            // A timeout of 0 makes a single pass over the windows with no waiting.
            IntPtr  progressWindow = ProgressWindow(0, "CB_Progress");

            if (IntPtr.Zero == progressWindow)
            {
                using (Process progressProcess = new Process())
                {
                    progressProcess.StartInfo.FileName    = Path.Combine(Application.StartupPath, "CB_Progress.exe");
                    progressProcess.StartInfo.Arguments   = @"/GALRANIA 1 "+settings;
                    progressProcess.Start();
                    progressProcess.WaitForInputIdle();
                }

                // Polls every 200 ms for about 30 seconds; if the window never appears, the text
                // is dropped without an error.
                progressWindow = ProgressWindow(30, "CB_Progress");
            }

            if (IntPtr.Zero != progressWindow)
            {
                // No terminating zero is added, so cbData alone tells the receiver the length.
                byte[]  arrBytes    = UTF8Encoding.UTF8.GetBytes(text);
                COPYDATASTRUCT CDS   = new COPYDATASTRUCT();
                CDS.dwData  = IntPtr.Zero;
                // WM_COPYDATA passes a pointer, so the bytes must sit in unmanaged memory that the
                // system can copy into the receiving process.
                CDS.lpData  = Marshal.AllocCoTaskMem(arrBytes.Length);
                Marshal.Copy(arrBytes, 0, CDS.lpData, arrBytes.Length);
                CDS.cbData  = arrBytes.Length;

                SendMessage(progressWindow, WM_COPYDATA, IntPtr.Zero, ref CDS);
                // SendMessage is synchronous, so the receiver has finished with the data when it
                // returns and the buffer can be freed.
                Marshal.FreeCoTaskMem(CDS.lpData);
            }
        }

        /// <summary>
        /// Sends the close message to every matching window found in one walk, not just the first.
        /// </summary>
        internal static void Close()
        {
        // Get First Window
            for (   IntPtr  childWindow = GetWindow(GetDesktopWindow(), GetWindowMode.Child), nextWindow;
                            IntPtr.Zero != childWindow;
                            childWindow = nextWindow)
            {
                // The next window is taken before this one may close: a closed window has no next.
                nextWindow  = GetWindow(childWindow, GetWindowMode.Next);
                string  windowText  = GetWindowText(childWindow);

                // The title alone is not enough; the owning process must also be named
                // CB_Progress, so another program's window with the same title is passed over.
                if ("CB_Progress" == windowText && WindowIsProgressWindow(childWindow, "CB_Progress"))
                {
                    SendMessage(childWindow, WM_RCV_CLOSE, IntPtr.Zero, IntPtr.Zero);

                    // Gives the window time to close before the walk goes on.
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Returns the first top-level window whose title and owning process name both equal
        /// windowId, or IntPtr.Zero. With timeout 30, the loop rescans every 200 ms and stops after
        /// the first scan that ends more than 30 seconds after the start.
        /// </summary>
        private static IntPtr ProgressWindow(int timeout, string windowId)
        {
            DateTime    startTime   = DateTime.Now;

            do
            {
            // Get First Window
                for (   IntPtr  childWindow = GetWindow(GetDesktopWindow(), GetWindowMode.Child);
                                IntPtr.Zero != childWindow;
                                childWindow = GetWindow(childWindow, GetWindowMode.Next))
                {
                    string  windowText  = GetWindowText(childWindow);

                    if (windowId == windowText)
                    {
                        if (WindowIsProgressWindow(childWindow, windowId)) return childWindow;
                    }
                }

                if (0 == timeout) return IntPtr.Zero;

                Thread.Sleep(200); // Let the new progress window have time to initialize...
            }
            while (timeout >= (DateTime.Now - startTime).TotalSeconds);

            return IntPtr.Zero;
        }

        /// <summary>
        /// Compares the window's owning process id with each running process named windowId;
        /// GetProcessesByName takes the name without the .exe extension.
        /// </summary>
        private static bool WindowIsProgressWindow(IntPtr window, string windowId)
        {
            int             processId;
            GetWindowThreadProcessId(window, out processId);

            foreach(Process p in Process.GetProcessesByName(windowId))
            {
                if (processId == p.Id) return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the length first and then the text, each with a 500 ms limit; a failed message, a
        /// hung window or an empty title all yield an empty string.
        /// </summary>
        private static string GetWindowText(IntPtr window)
        {
            int         len;

            if (0 != SendMessageTimeout(window, WM_GETTEXTLENGTH, 0, null, SMTO_ABORTIFHUNG, 500, out len))
            {
                if (0 != len)
                {
                    // WM_GETTEXT counts the terminating zero within the buffer size, so a
                    // 5-character title needs a capacity of 6.
                    len++;  // Just a "safety margin"
                    StringBuilder   sb  = new StringBuilder(len);

                    // Passing IntPtr.Zero discards the copied count, so success is judged from the
                    // return value alone.
                    if (0 != SendMessageTimeout(window, WM_GETTEXT, (uint)sb.Capacity, sb, SMTO_ABORTIFHUNG, 500, IntPtr.Zero))
                    {
                        return sb.ToString();
                    }
                }
            }

            return String.Empty;
        }
    }
}
