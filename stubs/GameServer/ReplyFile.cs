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
    /// with # are ignored.
    /// </summary>
    public static class ReplyFile
    {
        public static Dictionary<string, List<string>> Load(string path)
        {
            Dictionary<string, List<string>> replies = new Dictionary<string, List<string>>();
            int number = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                number++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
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
            return replies;
        }
    }
}
