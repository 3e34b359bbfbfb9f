// Stand-in for the game's full-screen ad service, not the service: it shows no ad and prints one
// line each time a full-screen ad is asked for.
using System;

public static class MyAdvertisement
{
    public static void ShowFullNormal()
    {
        Console.WriteLine("ad: a full-screen ad was asked for");
    }
}
