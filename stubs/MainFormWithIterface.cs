// Stand-in for the host program MainFormWithIterface: only the plug-in interface and the family configuration it hands on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] familyName, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> drawMethod) DrawMethod();
    }

    public class Config
    {
        public Dictionary<string, double> d;
    }

    public static class ConfigExtensions
    {
        // Reads <family>.cfg, one name=value a line, from the application's base directory.
        public static Config config(this IDrawMethod method, string familyName) => new Config
        {
            d = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, familyName + ".cfg"))
                .Where(l => l.Contains("=")).Select(l => l.Split('='))
                .ToDictionary(p => p[0].Trim(), p => double.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture))
        };
    }
}
