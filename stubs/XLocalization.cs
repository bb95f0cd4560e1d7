// Stand-in for XLocalization, an outside localization script: Get(key) gives the key's text in the
// system's language from Resources/Localization/zh.txt or en.txt ("key=value" lines), else the key.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class XLocalization
{
    public static string Get(string key)
    {
        string lan = Application.systemLanguage == SystemLanguage.Chinese ? "zh" : "en";
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", lan + ".txt");
        string line = File.ReadLines(file).FirstOrDefault(l => l.StartsWith(key + "="));
        return line == null ? key : line.Substring(key.Length + 1);
    }
}
