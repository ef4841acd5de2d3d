// Stand-in for the Unity Android Extras plugin (Android toasts, not available here): the toast is printed to standard output.
using System;

public class UnityAndroidExtras
{
    public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

    private UnityAndroidExtras()
    {
    }

    public void makeToast(string text, int duration)
    {
        Console.WriteLine("Toast: " + text);
    }
}
