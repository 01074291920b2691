/*
 * Reads the embedded table into a dictionary on the first lookup and returns a text by its number,
 * with its escapes turned into the characters they stand for.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

// The program's string table: one "id<TAB>text" line a string, embedded as K2.StringTable.txt.
// Texts may hold the escapes \r, \n, \t, \0 and \\.
internal static class StringTable
{
    private static Dictionary<int, string> table;

    internal static string Get(int id)
    {
        if (table == null)
        {
            table = Load();
        }
        string text;
        // An id absent from the table throws instead of returning null or empty text.
        if (!table.TryGetValue(id, out text))
        {
            throw new KeyNotFoundException("No string " + id + " in the string table");
        }
        return text;
    }

    private static Dictionary<int, string> Load()
    {
        var result = new Dictionary<int, string>();
        using (Stream stream = typeof(StringTable).Assembly.GetManifestResourceStream("K2.StringTable.txt"))
        using (var reader = new StreamReader(stream, Encoding.UTF8))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                // Lines with no tab, or with the tab first, are skipped. A later line with the
                // same id replaces the earlier one, and a non-numeric id makes int.Parse throw.
                if (tab > 0)
                {
                    result[int.Parse(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            }
        }
        return result;
    }

    private static string Unescape(string text)
    {
        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // A backslash before any other character, or at the end, is kept as it is. The pair is
            // consumed together, so a doubled backslash before n gives a backslash and then n, not
            // a newline.
            if (c == '\\' && i + 1 < text.Length && "rnt0\\".IndexOf(text[i + 1]) >= 0)
            {
                i++;
                sb.Append(text[i] == 'r' ? '\r' : text[i] == 'n' ? '\n' : text[i] == 't' ? '\t' : text[i] == '0' ? '\0' : '\\');
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
