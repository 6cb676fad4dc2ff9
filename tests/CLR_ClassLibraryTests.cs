/*
 * Checks the two library calls: integer doubling and the current-time string.
 */
using System;
using CLR_ClassLibrary;
using Xunit;

public class CLR_ClassLibraryTests
{
    [Fact]
    public void MultiplyDoublesAndWrapsAsIntDoes()
    {
        Assert.Equal(42, IntegerDoubler.Multiply(21));
        // 2^30 doubled is 2^31, which wraps to int.MinValue.
        Assert.Equal(int.MinValue, IntegerDoubler.Multiply(1073741824));
    }

    [Fact]
    public void GetNowGivesTheLocalTime()
    {
        DateTime read = DateTime.Parse(new TimeReader().GetNow());
        Assert.True(Math.Abs((DateTime.Now - read).TotalMinutes) < 1);
    }
}
