// Stand-in for the program's hidden string table. The real strings are hidden on purpose and are
// not decoded here: each call returns its own number as text, so menus and labels show numbers.
using System.Globalization;

public static class StringResources
{
    public static string DecodeString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
