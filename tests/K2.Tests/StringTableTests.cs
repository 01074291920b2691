/*
 * Reads every .cs line under the src folder beside K2.csproj, skipping obj output, and checks it
 * against the compiled assembly. One test covers literal StringTable.Get ids, one covers
 * parameterless ResourceStrings2 and LocalizedResources calls, and one checks raised property
 * names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class StringTableTests
{
    static readonly string Src = FindSrc();

    static string FindSrc()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "src", "K2.csproj"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "src");
    }

    static IEnumerable<string[]> SourceLines() =>
        Directory.GetFiles(Src, "*.cs", SearchOption.AllDirectories)
            .Where(f => !f.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
            .Select(File.ReadAllLines);

    /// <summary>
    /// Captures the id only when Get is called with a literal, so calls that pass a variable are
    /// not seen.
    /// </summary>
    const string Lookup = @"StringTable\.Get\((\d+)\)";

    [Fact]
    public void EveryIdTheCodeCallsHasText()
    {
        var ids = SourceLines().SelectMany(l => l).SelectMany(l => Regex.Matches(l, Lookup).Cast<Match>())
            .Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToList();
        // Fails a scan that found too few ids, which would otherwise pass with nothing to check.
        Assert.True(ids.Count > 280);
        var missing = ids.Where(id => { try { return StringTable.Get(id).Length == 0; } catch (KeyNotFoundException) { return true; } });
        Assert.Empty(missing);
    }

    [Fact]
    public void EveryResourceTheCodeReadsExists()
    {
        var calls = SourceLines().SelectMany(l => l)
            .SelectMany(l => Regex.Matches(l, @"\b(ResourceStrings2|LocalizedResources)\.(\w+)\(\)").Cast<Match>())
            .Select(m => m.Groups[1].Value + "." + m.Groups[2].Value).Distinct().ToList();
        Assert.Contains("LocalizedResources.ProtectedFileMarker", calls);
        var asm = typeof(StringTable).Assembly;
        var empty = calls.Where(c =>
        {
            var parts = c.Split('.');
            // Passing true makes GetType throw for an unknown class. The method may be public or
            // non-public.
            var method = asm.GetType(parts[0], true).GetMethod(parts[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return string.IsNullOrEmpty((string)method.Invoke(null, null));
        });
        Assert.Empty(empty);
    }

    // A name a view model raises for one of its own properties (as is, with a band/channel index appended, or formatted with one)
    // must name a property that exists.
    [Fact]
    public void RaisedPropertyNamesNameProperties()
    {
        var lines = SourceLines().ToList();
        var declared = new HashSet<string>(lines.SelectMany(l => l)
            .Select(l => Regex.Match(l, @"^\s*public\s+(?:static\s+)?[\w.<>?\[\], ]+?\s+(\w+)\s*(?:\{|=>|$)"))
            .Where(m => m.Success).Select(m => m.Groups[1].Value));
        var wrong = new List<string>();
        foreach (var line in lines.SelectMany(l => l))
        {
            // Matches bare or this-qualified RaisePropertyChanged calls and SetField calls, but
            // not calls on another object. Group 1 marks string.Format, group 2 holds the id and
            // group 3 a trailing plus.
            var m = Regex.Match(line, @"(?:(?<!(?<!\bthis)\??\.)RaisePropertyChanged\(|SetField\(ref [^,]+, \w+, )(string\.Format\()?" + Lookup + @"(\s*\+)?");
            if (!m.Success) continue;
            string text = StringTable.Get(int.Parse(m.Groups[2].Value));
            // For the text Band{0}Gain, a Format call is checked as Band0Gain. Text followed by a
            // plus gets 0 appended.
            string name = m.Groups[1].Success ? string.Format(text, 0) : m.Groups[3].Success ? text + "0" : text;
            if (!declared.Contains(name)) wrong.Add(m.Groups[2].Value + " " + name);
        }
        Assert.Empty(wrong);
    }
}
