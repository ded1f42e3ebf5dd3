// Stand-in for SocialConnector's share sheet: there is no device here; it prints what it would share.
using System;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Console.WriteLine("[share] " + text + " " + url + (textureUrl == null ? "" : " with " + textureUrl));
    }
}
