// Stand-in for NativeCalls, the call into the phone's share sheet (a device): it prints what the
// sheet would be given.
using System;

public static class NativeCalls
{
    public static void ShareMarker(string title, string subject, string message, string errorMessage)
    {
        Console.WriteLine(
            $"share sheet: title \"{title}\", subject \"{subject}\", message \"{message}\", error \"{errorMessage}\"");
    }
}
