/*
 * Returns the current local date and time as text, formatted by the current thread's culture.
 */
using System;

namespace CLR_ClassLibrary
{
    public class TimeReader
    {
        public string GetNow()
        {
            return System.DateTime.Now.ToString();
        }
    }

}
