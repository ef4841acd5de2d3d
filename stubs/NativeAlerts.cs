// Stand-in for the native alert plugin (a phone dialog, not available here): the alert is printed to standard output.
using System;

public class NativeAlerts
{
    public static void ShowNativeAlert(string message, string button, string title)
    {
        Console.WriteLine("Alert \"" + title + "\": " + message + " [" + button + "]");
    }
}
