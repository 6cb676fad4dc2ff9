/*
 * Sends a notification from a control window to its parent window. A constructor fills an
 * NM_CLR_USERCONTROL with the sender's handle, control ID, code and up to three parameters. It
 * marshals that structure into a pinned byte buffer and sends it as WM_NOTIFY (0x004E), keeping
 * the parent's return value for Result.
 */
using System.Runtime.InteropServices;

namespace UserControlWithEvents {
    public class Win32_CLR_RaiseEvent
    {
        int hWndParent = 0;
        int Result_ = 0;
        public Win32_CLR_API.NM_CLR_USERCONTROL NMH;
        
        private void DoRaiseEvent(int hWnd, uint nCode, int lParam1, int lParam2, string szParam)
        {
            NMH = new Win32_CLR_API.NM_CLR_USERCONTROL();
            NMH.hdr.hwndFrom = hWnd;
            NMH.hdr.code = nCode;
            // The control ID is read from the sending window and is also passed as wParam.
            NMH.hdr.idFrom = Win32_CLR_API.GetDlgCtrlID(NMH.hdr.hwndFrom);
            NMH.lParam1 = lParam1;
            NMH.lParam2 = lParam2;
            NMH.szParam = szParam;
            hWndParent = Win32_CLR_API.GetParent(NMH.hdr.hwndFrom);

            // The buffer size follows the packed layout, which includes the fixed 1024-element
            // string field.
            var bytes = new byte[Marshal.SizeOf(NMH)];
            // Pinning keeps the array in place while its address goes to the parent; SendMessage
            // is synchronous, so freeing afterwards is in order.
            var buffer = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(NMH, buffer.AddrOfPinnedObject(), true);
            Result_ = Win32_CLR_API.SendMessage(hWndParent, 0x004E, (uint)NMH.hdr.idFrom, buffer.AddrOfPinnedObject());
            buffer.Free();
        }

        public Win32_CLR_RaiseEvent(int hWnd, uint nCode, int lParam1 , int lParam2, string szParam)
        {
            DoRaiseEvent(hWnd, nCode, lParam1, lParam2, szParam);
        }

        /// <summary>
        /// Omitted parameters default to zero and an empty string.
        /// </summary>
        public Win32_CLR_RaiseEvent(int hWnd, uint nCode, int lParam1, int lParam2)
        {
            DoRaiseEvent(hWnd, nCode, lParam1, lParam2, "");

        }

        public Win32_CLR_RaiseEvent(int hWnd, uint nCode, int lParam1)
        {
            DoRaiseEvent(hWnd, nCode, lParam1, 0, "");
        }

        public Win32_CLR_RaiseEvent(int hWnd, uint nCode)
        {
            DoRaiseEvent(hWnd, nCode, 0, 0, "");
        }

        public int Result
        {
            get { return Result_; }
        }
    }


    public static class Win32_CLR_API
    {
        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, uint msg, uint wParam, System.IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern int GetParent(int hWnd);
        [DllImport("user32.dll")]
        public static extern int GetDlgCtrlID(int hWnd);


        /// <summary>
        /// Pack = 1 removes padding, so fields sit exactly in declared order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,Pack = 1)]
        public struct NMHDR
        {
            // common fields
            // as in user32.dll in win32
            public int hwndFrom;
            public int idFrom;
            public uint code;
        }
        [StructLayout(LayoutKind.Sequential,Pack = 1)]
        public struct NM_CLR_USERCONTROL
        {
            public Win32_CLR_API.NMHDR hdr;
            public int lParam1;
            public int lParam2;
            /// <summary>
            /// Inlines the string as a fixed-size field, giving the structure a constant size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string szParam;
        }
    }
}
