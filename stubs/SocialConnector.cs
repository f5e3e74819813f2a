// Plain stand-in for the share sheet plugin: Share logs the text, the image path and whether that
// file exists.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Debug.Log("Share: " + text + "\nimage " + textureUrl + (File.Exists(textureUrl) ? " (exists)" : " (missing)"));
    }
}
