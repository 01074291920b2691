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

    const string Lookup = @"(?:StringTable\.(?:ave|Get)|ResourceStrings\.ave)\((\d+)\)";

    [Fact]
    public void EveryIdTheCodeCallsHasText()
    {
        var ids = SourceLines().SelectMany(l => l).SelectMany(l => Regex.Matches(l, Lookup).Cast<Match>())
            .Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToList();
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
            var method = asm.GetType(parts[0], true).GetMethod(parts[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return string.IsNullOrEmpty((string)method.Invoke(null, null));
        });
        Assert.Empty(empty);
    }

    // A name raised for a property of the view model (as is, with a band/channel index appended, or formatted with one)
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
            var m = Regex.Match(line, @"(?:RaisePropertyChanged\(|SetField\(ref [^,]+, \w+, )(string\.Format\()?" + Lookup + @"(\s*\+)?");
            if (!m.Success) continue;
            string text = StringTable.Get(int.Parse(m.Groups[2].Value));
            string name = m.Groups[1].Success ? string.Format(text, 0) : m.Groups[3].Success ? text + "0" : text;
            if (!declared.Contains(name)) wrong.Add(m.Groups[2].Value + " " + name);
        }
        Assert.Empty(wrong);
    }

    [Theory]
    [InlineData(913176528, "  ")]        // ExtractField collapses double spaces...
    [InlineData(913176537, " ")]         // ...into one, then splits on ' '
    [InlineData(913111075, @"\s+")]      // REW filter line: whitespace runs -> one space
    [InlineData(913143391, "EQBANDS,")]  // SerializeBands writes the tag that DeserializeBands checks (913143374)
    [InlineData(913143374, "EQBANDS")]
    [InlineData(913160157, "-")]         // MAC octets from arp, version in firmware file names
    [InlineData(913159891, "{0}.{1}.{2}.{3}")]
    [InlineData(913159169, "127.0.0.1")]
    public void ParserTextsAreExact(int id, string text)
    {
        Assert.Equal(text, StringTable.Get(id));
    }

    [Fact]
    public void ParserRulesHold()
    {
        Assert.Equal("test", StringTable.Get(913136144).Split(',')[0]);          // ParseSerialized checks parts[0]
        Assert.NotEqual("", StringTable.Get(913159859));                          // Reconnect() gives up on this prefix
        Assert.False("127.0.0.1".StartsWith(StringTable.Get(913159859)));
        Assert.Equal("00800000", new[] { 913161572, 913173191, 913158281, 913161211, 913176537 }  // ParseHexBytes strips these
            .Aggregate("0x00, 0x80,\t0x00, 0x00,", (s, id) => s.Replace(StringTable.Get(id), "")));
        Assert.Throws<KeyNotFoundException>(() => StringTable.Get(1));
    }
}
