/*
 * Doubles an integer; inputs beyond ±1073741823 overflow, wrapping unless arithmetic is checked.
 */
namespace CLR_ClassLibrary
{
    public static class IntegerDoubler
    {
        public static int Multiply(int Value)
        {
            return Value * 2;
        }
    }
}
