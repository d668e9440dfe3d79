/// <summary>
/// Declares three delegate types: one with no arguments, one taking an int and returning a string,
/// and one taking an int and returning nothing.
/// </summary>
public delegate void TestDelegate();

public delegate string TestDelegateFunction(int value);

public delegate void TestDelegateMethod(int value);
