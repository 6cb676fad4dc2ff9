/// <summary>
/// Notification codes for the two Form1 button clicks, usable as nCode.
/// </summary>
public static class events
{
    public enum enmCodes : int
    {
        Form1Button1_Click = 10,
        Form1Button2_Click = 11
    };

}
