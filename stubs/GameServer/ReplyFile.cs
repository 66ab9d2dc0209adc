// Stand-in for the game's server: reads a reply file (which lines answer which client message Type).
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// A reply file is plain text, one reply per line: <c>TYPE =&gt; JSON</c>. TYPE is the "Type" of
    /// the client's message; every line with that TYPE is sent, in file order, each followed by
    /// "\r". A Type with no line gets no answer. <c>$Name</c> in a JSON text is replaced by the raw
    /// JSON value of the field Name of the client's message. Blank lines and lines starting
    /// with # are ignored. A line <c>include FILE</c> takes the lines of another reply file (beside
    /// this one) for every Type that this file does not answer itself.
    /// </summary>
    public static class ReplyFile
    {
        public static Dictionary<string, List<string>> Load(string path)
        {
            Dictionary<string, List<string>> replies = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> included = new Dictionary<string, List<string>>();
            int number = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                number++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("include "))
                {
                    foreach (KeyValuePair<string, List<string>> pair in Load(Path.Combine(Path.GetDirectoryName(path), line.Substring(8).Trim())))
                        included[pair.Key] = pair.Value;
                    continue;
                }
                int arrow = line.IndexOf("=>", StringComparison.Ordinal);
                if (arrow <= 0)
                    throw new FormatException(path + ":" + number + ": expected 'TYPE => JSON'");
                string type = line.Substring(0, arrow).Trim();
                string reply = line.Substring(arrow + 2).Trim();
                if (!replies.TryGetValue(type, out List<string> lines))
                {
                    lines = new List<string>();
                    replies.Add(type, lines);
                }
                lines.Add(reply);
            }
            foreach (KeyValuePair<string, List<string>> pair in included)
                replies.TryAdd(pair.Key, pair.Value);
            return replies;
        }
    }
}
