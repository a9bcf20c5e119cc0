// Stand-in for the UI kit's ByteReader: reads "key = value" lines of a text asset.
using System.Collections.Generic;
using UnityEngine;

public class ByteReader
{
    readonly string text;

    public ByteReader(TextAsset asset) { text = asset.text; }

    // Blank lines, "//" comments and lines without '=' are skipped; "\n" in a value becomes a line break.
    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.StartsWith("//") || eq < 0) continue;
            dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        return dict;
    }
}
