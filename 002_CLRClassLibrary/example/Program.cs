using System;
using CLR_ClassLibrary;

// Plays the program that calls the library: doubles each number given, then reads the time.
foreach (string arg in args)
    Console.WriteLine(IntegerDoubler.Multiply(int.Parse(arg)));
Console.WriteLine(new TimeReader().GetNow());
