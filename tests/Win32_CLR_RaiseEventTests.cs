/*
 * Raises library events from a control window and checks, inside the parent's window procedure,
 * the message, the notification header and the payload. It also checks that the procedure's reply
 * becomes Result.
 */
using System;
using System.Runtime.InteropServices;
using UserControlWithEvents;
using Xunit;

// The host's part: window 10 is the parent with a window procedure, window 11 its control, id 42.
public class Win32_CLR_RaiseEventTests
{
    delegate int WndProc(int hWnd, uint msg, uint wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    static extern int SetParent(int hWnd, int hWndNewParent);
    [DllImport("user32.dll")]
    static extern IntPtr SetWindowLongPtr(int hWnd, int nIndex, IntPtr dwNewLong);

    readonly WndProc parentProc;
    uint gotMsg, gotWParam;
    Win32_CLR_API.NM_CLR_USERCONTROL got;

    /// <summary>
    /// xUnit builds a new instance for each test, so the procedure is reinstalled and got starts
    /// empty every time.
    /// </summary>
    public Win32_CLR_RaiseEventTests()
    {
        parentProc = (hWnd, msg, wParam, lParam) =>
        {
            (gotMsg, gotWParam) = (msg, wParam);
            got = Marshal.PtrToStructure<Win32_CLR_API.NM_CLR_USERCONTROL>(lParam);
            // Subtracting makes the order of lParam1 and lParam2 visible in Result: 3 and 40 give
            // -37.
            return got.lParam1 - got.lParam2;
        };
        SetWindowLongPtr(10, -4, Marshal.GetFunctionPointerForDelegate(parentProc));
        SetWindowLongPtr(11, -12, 42);
        SetParent(11, 10);
    }

    [Fact]
    public void ParentGetsTheNotificationIntactAndItsReplyIsTheResult()
    {
        var raised = new Win32_CLR_RaiseEvent(11, (uint)events.enmCodes.Form1Button1_Click, 3, 40, "some text");
        // 0x004E is WM_NOTIFY, and wParam carries the control id set through index -12.
        Assert.Equal((0x004Eu, 42u), (gotMsg, gotWParam));
        Assert.Equal((11, 42, 10u), (got.hdr.hwndFrom, got.hdr.idFrom, got.hdr.code));
        Assert.Equal((3, 40, "some text"), (got.lParam1, got.lParam2, got.szParam));
        Assert.Equal(-37, raised.Result);
    }

    [Fact]
    public void ShorterConstructorSendsZerosAndEmptyText()
    {
        // Only lParam1 is given, so the reply is 5 - 0 = 5.
        var raised = new Win32_CLR_RaiseEvent(11, (uint)events.enmCodes.Form1Button2_Click, 5);
        Assert.Equal((11u, 5, 0, ""), (got.hdr.code, got.lParam1, got.lParam2, got.szParam));
        Assert.Equal(5, raised.Result);
    }
}
