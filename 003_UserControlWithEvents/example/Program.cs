/*
 * Wires a parent window and a child control together so that raising a library event lands in a
 * managed window procedure. It then raises two events and prints each reply.
 */
using System;
using System.Runtime.InteropServices;
using UserControlWithEvents;

// Plays the parent program: window 1 prints each notification that arrives and answers
// lParam1 + lParam2; window 2 is its child control, id 7, which raises the events.
WndProc parentProc = (hWnd, msg, wParam, lParam) =>
{
    var n = Marshal.PtrToStructure<Win32_CLR_API.NM_CLR_USERCONTROL>(lParam);
    Console.WriteLine($"message 0x{msg:X4} wParam {wParam} hwndFrom {n.hdr.hwndFrom} idFrom {n.hdr.idFrom}" +
        $" code {n.hdr.code} lParam1 {n.lParam1} lParam2 {n.lParam2} szParam \"{n.szParam}\"");
    return n.lParam1 + n.lParam2;
};
// Index -4 replaces window 1's procedure with parentProc, and index -12 gives window 2 its control
// id.
Host.SetWindowLongPtr(1, -4, Marshal.GetFunctionPointerForDelegate(parentProc));
Host.SetWindowLongPtr(2, -12, 7);
Host.SetParent(2, 1);

var first = new Win32_CLR_RaiseEvent(2, (uint)events.enmCodes.Form1Button1_Click, int.Parse(args[0]), int.Parse(args[1]), args[2]);
Console.WriteLine($"Result {first.Result}");
var second = new Win32_CLR_RaiseEvent(2, (uint)events.enmCodes.Form1Button2_Click);
Console.WriteLine($"Result {second.Result}");
// Keeps the delegate reachable up to here, so the function pointer handed to Windows stays valid
// during both raises.
GC.KeepAlive(parentProc);

delegate int WndProc(int hWnd, uint msg, uint wParam, IntPtr lParam);

static class Host
{
    [DllImport("user32.dll")]
    public static extern int SetParent(int hWnd, int hWndNewParent);
    [DllImport("user32.dll")]
    public static extern IntPtr SetWindowLongPtr(int hWnd, int nIndex, IntPtr dwNewLong);
}
