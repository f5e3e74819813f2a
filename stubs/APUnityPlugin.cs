// Plain stand-in for the offer wall plugin: show logs the settings it was given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class APUnityPluginSetting
{
    public const string iOSAppkey = "iOSAppkey", AndroidAppKey = "AndroidAppKey", onStatusArea = "onStatusArea", orientation = "orientation", isClose = "isClose";
    internal Dictionary<string, object> values = new Dictionary<string, object>();

    public void setParam(string key, object value) { values[key] = value; }
}

public static class APUnityPlugin
{
    public static void show(APUnityPluginSetting setting)
    {
        Debug.Log("Offer wall show: " + string.Join(", ", setting.values.Select(v => v.Key + "=" + v.Value)));
    }
}
