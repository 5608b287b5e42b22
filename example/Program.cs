// Does the host's part: reads one element's parameters, runs the plug-in's action for its family, prints the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mrx.Plugin;

static class Program
{
    static void Main(string[] args)
    {
        var s = new Dictionary<string, string>();
        var d = new Dictionary<string, double>();
        // Each line holding "=" is split at its first "=" only, so a value may itself contain "=";
        // keys are not trimmed, and a key seen again overwrites the earlier value.
        foreach (var pair in File.ReadAllLines(args[0]).Where(l => l.Contains("=")).Select(l => l.Split(new[] { '=' }, 2)))
        {
            // Values are parsed with the invariant culture, so "1.5" is a number on any machine;
            // anything that fails to parse goes to the string table instead.
            if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                d[pair[0]] = number;
            else
                s[pair[0]] = pair[1];
        }

        var (familyName, drawMethod) = new DrawMethod_SS_Y_WHL.DrawMethod_SS_Y_WHL().DrawMethod();
        // Every family name the plug-in reports maps to the same action; a repeated name would
        // make ToDictionary throw.
        var actions = familyName.ToDictionary(name => name, name => drawMethod);
        // The element's 族名 value chooses the action, and the lookup throws if that key is missing
        // or names no registered family.
        actions[s["族名"]](s, d, new List<ulong>());

        // Entities is a SortedDictionary keyed by increasing id, so entities print in the order
        // they were created.
        foreach (var entity in Drawing.Entities)
        {
            Console.WriteLine($"{entity.Value.Kind} {entity.Key}, colour {string.Join(",", entity.Value.Color)}");
            foreach (var x in entity.Value.XData)
                Console.WriteLine($"  XData {x.Key} = {x.Value}");
            for (var i = 0; i < entity.Value.Sections.Count; i++)
                Console.WriteLine($"  section {i}: {string.Join(" ", entity.Value.Sections[i])}");
        }
    }
}
