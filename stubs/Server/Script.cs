// The stand-in for the platform's servers (B bootstrap, Z lobby/login, W room/game, F family) and web
// service: the script that drives it. It holds no game rules; the script says what is sent and when.
//
// Script grammar: one rule a line.
//
//   # text                  a comment: '#' at the start of a line or after a blank, outside "quotes"
//   ... \                   a trailing '\' joins the next line to this one
//   listen <kind> <port>    listen for kind B, Z, W or F on 127.0.0.1:<port>
//   web <port>              the web service on 127.0.0.1:<port>
//   include <file>          the lines of another script (relative to this one), here (read by StandInServer.FromFile)
//   <trigger>: <reply>; <reply>; ...
//
// TCP triggers (kind is B, Z, W or F):
//   <kind> connect                               a client connected (only the first such rule of a kind answers)
//   <kind> every <seconds>                       a timer for each open connection (every such rule runs;
//                                                seconds may have a fraction; it stops when the connection closes)
//   <kind> every <seconds> [at <seconds>] [after <main> <assistant>] [until <main> <assistant>]
//                                                the same, first run 'at' seconds from its start instead of one
//                                                period; 'after': it starts (again) when that message comes, not
//                                                on connection; 'until': it stops when that message comes. Rules
//                                                with one period and different 'at's make a loop of states
//   <kind> every ... after <main> <assistant> <Struct> [<field>=<value> ...]
//                                                'after' last: only that message whose body, parsed as the
//                                                struct, holds each field=value starts it
//   <kind> <main> <assistant> [<Struct> [<field>=<value> ...]]
//                                                a message with these ids; with a struct, the request body is
//                                                parsed as that struct and each field=value must hold
//   <kind> <main> <assistant> [<Struct> ...] [after <main> <assistant>] [until <main> <assistant>]
//                                                the same, answered only once the 'after' message has come on the
//                                                connection and until the 'until' one has, each received or sent
// Rules are tried in file order; the first whose trigger and conditions hold answers. A message that no rule
// matches is logged and not answered. A rule with nothing after ':' matches and sends nothing.
//
// Replies may come in turns, "<replies> | <replies> | ...": each match sends the next turn's replies, the first
// turn again after the last (a scripted sequence, e.g. the spins of a game's free games).
//
// A TCP reply is "<main> <assistant> <handle> [<item> + <item> + ...]": a NetMessageHead with these ids and
// handle code, and a body of the items in order. An item is
//   <Struct> [<field>=<value> ...]               the struct packed by DataParse; fields not given stay zero
//   int <value>                                  4 raw bytes, little endian (e.g. a count before an array)
//   rest                                         the request's bytes after its struct, as they came (the list
//                                                that follows it, e.g. the fish a client names)
// A struct is found by name in Assembly-CSharp: the global namespace first, then any namespace; it may be
// written namespace-qualified (Game_40000102.CMD_S_HitFish). A field is a dotted path into nested structs, each
// step optionally indexed: sItem.uNameID, szProxySrvIP[0], a[1].b.
//
// Values (the same in conditions and replies):
//   12, -3, 0x1F                                 numbers; true and false are 1 and 0
//   127.0.0.1                                    into a number: the IPv4 address as uint, first octet in the low
//                                                byte (0x0100007F); into a byte[]: the text
//   alice, "Alice Smith"                         text, bare or "quoted" (\" and \\ inside quotes); into a
//                                                byte[] field: UTF-8, NUL-padded (or cut) to the field's length
//   1,2,3                                        into a number array, a byte array too: its first elements
//   $field, $a.b[2]                              that field of the request struct (message rules with a struct)
//   @Z, @web                                     the actual port of that kind
//
// Web rules:
//   web <path> [<param>=<value> ...]: <text>     answers GET /<path>?... when each query parameter holds the
//                                                value; the text (e.g. JSON) is sent as it is, each $name in it
//                                                replaced by the query parameter "name" when the request has one
//   web <path> [<param>=<value> ...]: file <file> answers with the file, relative to the script's folder
// A web request that no rule matches is logged and answered 404.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace StandIn
{
    /// <summary>
    /// One field=value: a condition or an assignment. Quoted values are always text.
    /// </summary>
    public class Assignment
    {
        public string Path;
        public string Value;
        public bool Quoted;
    }

    /// <summary>
    /// One item of a reply body: a struct with assignments, or 4 raw bytes.
    /// </summary>
    public class Item
    {
        public Type Struct;
        public List<Assignment> Fields = new List<Assignment>();
        public Assignment Int;
        public bool Rest;
    }

    public class Reply
    {
        public uint Main;
        public uint Assistant;
        public uint Handle;
        public List<Item> Items = new List<Item>();
    }

    public class Rule
    {
        public string Name;                 // "line N: <trigger>", shown in the log
        public string Kind;                 // B, Z, W, F or web
        public string Trigger;              // connect, every, message or web
        public uint Main;
        public uint Assistant;
        public double Seconds;
        public double At = -1;              // every: the first run's delay; -1 = one period
        public uint[] After;                // every: the message that starts it (null: the connection)
        public uint[] Until;                // every: the message that stops it
        public Type AfterStruct;            // every: the struct of the message that starts it, with conditions
        public List<Assignment> AfterConditions = new List<Assignment>();
        public Type Struct;
        public List<Assignment> Conditions = new List<Assignment>();
        public List<List<Reply>> Turns = new List<List<Reply>>();
        public string WebPath;
        public string WebText;
        public string WebFile;

        private int turn;

        /// <summary>The replies of this match: each match takes the next turn, the first again after the last.</summary>
        public List<Reply> NextReplies()
        {
            lock (Turns)
            {
                return Turns[turn++ % Turns.Count];
            }
        }
    }

    public class Script
    {
        public Dictionary<string, int> Ports = new Dictionary<string, int>();
        public List<Rule> Rules = new List<Rule>();

        public static Script Parse(string text)
        {
            Script script = new Script();
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int number = i + 1;
                string line = StripComment(lines[i]).TrimEnd();
                while (line.EndsWith("\\") && i + 1 < lines.Length)
                {
                    line = line.Substring(0, line.Length - 1) + " " + StripComment(lines[++i]).Trim();
                    line = line.TrimEnd();
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                try
                {
                    script.ParseLine(line, number);
                }
                catch (Exception e)
                {
                    throw new FormatException("script line " + number + ": " + e.Message, e);
                }
            }
            return script;
        }

        private void ParseLine(string line, int number)
        {
            int colon = IndexOutsideQuotes(line, ':', 0);
            List<string> head = Tokens(colon < 0 ? line : line.Substring(0, colon));
            if (colon < 0 && head.Count == 3 && head[0] == "listen")
            {
                Ports[KindName(head[1])] = int.Parse(head[2], CultureInfo.InvariantCulture);
                return;
            }
            if (colon < 0 && head.Count == 2 && head[0] == "web")
            {
                Ports["web"] = int.Parse(head[1], CultureInfo.InvariantCulture);
                return;
            }
            if (colon < 0 || head.Count < 2)
            {
                throw new FormatException("expected 'listen', 'web' or '<trigger>: <replies>'");
            }
            string rest = line.Substring(colon + 1).Trim();
            Rule rule = new Rule { Name = "line " + number + ": " + line.Substring(0, colon).Trim(), Kind = KindName(head[0]) };
            if (rule.Kind == "web")
            {
                rule.Trigger = "web";
                rule.WebPath = head[1].TrimStart('/');
                rule.Conditions = Assignments(head, 2);
                if (rest.StartsWith("file "))
                {
                    rule.WebFile = Unquote(rest.Substring(5).Trim());
                }
                else
                {
                    rule.WebText = rest;
                }
            }
            else if (head[1] == "connect" && head.Count == 2)
            {
                rule.Trigger = "connect";
            }
            else if (head[1] == "every" && head.Count >= 3)
            {
                rule.Trigger = "every";
                rule.Seconds = double.Parse(head[2], CultureInfo.InvariantCulture);
                if (rule.Seconds <= 0)
                {
                    throw new FormatException("'every' needs a positive number of seconds");
                }
                for (int i = 3; i < head.Count; i += head[i] == "at" ? 2 : 3)
                {
                    if (head[i] == "at" && i + 1 < head.Count)
                    {
                        rule.At = double.Parse(head[i + 1], CultureInfo.InvariantCulture);
                    }
                    else if ((head[i] == "after" || head[i] == "until") && i + 2 < head.Count)
                    {
                        uint[] message = { (uint)Values.ParseNumber(head[i + 1]), (uint)Values.ParseNumber(head[i + 2]) };
                        if (head[i] == "after")
                        {
                            rule.After = message;
                            if (i + 3 < head.Count && head[i + 3] != "until" && head[i + 3] != "at")
                            {
                                rule.AfterStruct = Values.FindStruct(head[i + 3]);
                                rule.AfterConditions = Assignments(head, i + 4);
                                break;
                            }
                        }
                        else
                        {
                            rule.Until = message;
                        }
                    }
                    else
                    {
                        throw new FormatException("expected 'every <seconds> [at <seconds>] [after <main> <assistant>] [until <main> <assistant>]'");
                    }
                }
            }
            else
            {
                if (head.Count < 3)
                {
                    throw new FormatException("expected '<kind> <main> <assistant> [<Struct> [field=value ...]]'");
                }
                rule.Trigger = "message";
                rule.Main = (uint)Values.ParseNumber(head[1]);
                rule.Assistant = (uint)Values.ParseNumber(head[2]);
                while (head.Count >= 6 && (head[head.Count - 3] == "after" || head[head.Count - 3] == "until"))
                {
                    uint[] message = { (uint)Values.ParseNumber(head[head.Count - 2]), (uint)Values.ParseNumber(head[head.Count - 1]) };
                    if (head[head.Count - 3] == "after")
                    {
                        rule.After = message;
                    }
                    else
                    {
                        rule.Until = message;
                    }
                    head.RemoveRange(head.Count - 3, 3);
                }
                if (head.Count > 3)
                {
                    rule.Struct = Values.FindStruct(head[3]);
                    rule.Conditions = Assignments(head, 4);
                    foreach (Assignment condition in rule.Conditions)
                    {
                        Values.CheckPath(rule.Struct, condition.Path);
                    }
                }
            }
            if (rule.Trigger != "web")
            {
                foreach (string turn in SplitOutsideQuotes(rest, '|'))
                {
                    List<Reply> replies = new List<Reply>();
                    foreach (string text in SplitOutsideQuotes(turn, ';'))
                    {
                        if (text.Trim().Length > 0)
                        {
                            replies.Add(ParseReply(Tokens(text)));
                        }
                    }
                    rule.Turns.Add(replies);
                }
            }
            Rules.Add(rule);
        }

        private static Reply ParseReply(List<string> tokens)
        {
            if (tokens.Count < 3)
            {
                throw new FormatException("a reply starts with '<main> <assistant> <handle>'");
            }
            Reply reply = new Reply
            {
                Main = (uint)Values.ParseNumber(tokens[0]),
                Assistant = (uint)Values.ParseNumber(tokens[1]),
                Handle = (uint)Values.ParseNumber(tokens[2]),
            };
            int start = 3;
            while (start < tokens.Count)
            {
                int end = tokens.IndexOf("+", start);
                if (end < 0)
                {
                    end = tokens.Count;
                }
                List<string> part = tokens.GetRange(start, end - start);
                if (part.Count == 0)
                {
                    throw new FormatException("an empty item in a reply body");
                }
                Item item = new Item();
                if (part[0] == "int")
                {
                    if (part.Count != 2)
                    {
                        throw new FormatException("expected 'int <value>'");
                    }
                    item.Int = Value(part[1]);
                }
                else if (part[0] == "rest" && part.Count == 1)
                {
                    item.Rest = true;
                }
                else
                {
                    item.Struct = Values.FindStruct(part[0]);
                    item.Fields = Assignments(part, 1);
                    foreach (Assignment field in item.Fields)
                    {
                        Values.CheckPath(item.Struct, field.Path);
                    }
                }
                reply.Items.Add(item);
                start = end + 1;
            }
            return reply;
        }

        private static List<Assignment> Assignments(List<string> tokens, int start)
        {
            List<Assignment> list = new List<Assignment>();
            for (int i = start; i < tokens.Count; i++)
            {
                int equals = tokens[i].IndexOf('=');
                if (equals <= 0)
                {
                    throw new FormatException("expected field=value, not '" + tokens[i] + "'");
                }
                Assignment assignment = Value(tokens[i].Substring(equals + 1));
                assignment.Path = tokens[i].Substring(0, equals);
                list.Add(assignment);
            }
            return list;
        }

        private static Assignment Value(string token)
        {
            bool quoted = token.Length >= 2 && token[0] == '"' && token[token.Length - 1] == '"';
            return new Assignment { Value = Unquote(token), Quoted = quoted };
        }

        private static string KindName(string kind)
        {
            if (string.Equals(kind, "web", StringComparison.OrdinalIgnoreCase))
            {
                return "web";
            }
            kind = kind.ToUpperInvariant();
            if (kind != "B" && kind != "Z" && kind != "W" && kind != "F")
            {
                throw new FormatException("unknown server kind '" + kind + "' (B, Z, W, F or web)");
            }
            return kind;
        }

        private static string Unquote(string token)
        {
            if (token.Length < 2 || token[0] != '"' || token[token.Length - 1] != '"')
            {
                return token;
            }
            StringBuilder text = new StringBuilder();
            for (int i = 1; i < token.Length - 1; i++)
            {
                if (token[i] == '\\' && i + 1 < token.Length - 1)
                {
                    i++;
                }
                text.Append(token[i]);
            }
            return text.ToString();
        }

        private static string StripComment(string line)
        {
            for (int i = IndexOutsideQuotes(line, '#', 0); i >= 0; i = IndexOutsideQuotes(line, '#', i + 1))
            {
                if (i == 0 || char.IsWhiteSpace(line[i - 1]))
                {
                    return line.Substring(0, i);
                }
            }
            return line;
        }

        /// <summary>
        /// The first index of c at or after start that is not inside "quotes" (a backslash escapes within quotes).
        /// </summary>
        private static int IndexOutsideQuotes(string text, char c, int start)
        {
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (quoted && text[i] == '\\')
                {
                    i++;
                }
                else if (text[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && text[i] == c && i >= start)
                {
                    return i;
                }
            }
            return -1;
        }

        private static List<string> SplitOutsideQuotes(string text, char c)
        {
            List<string> parts = new List<string>();
            int start = 0;
            for (int i = IndexOutsideQuotes(text, c, 0); i >= 0; i = IndexOutsideQuotes(text, c, start))
            {
                parts.Add(text.Substring(start, i - start));
                start = i + 1;
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        /// <summary>
        /// Splits at blanks outside quotes; quotes stay in the tokens.
        /// </summary>
        private static List<string> Tokens(string text)
        {
            List<string> tokens = new List<string>();
            StringBuilder token = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (!quoted && char.IsWhiteSpace(c))
                {
                    if (token.Length > 0)
                    {
                        tokens.Add(token.ToString());
                        token.Clear();
                    }
                    continue;
                }
                token.Append(c);
                if (quoted && c == '\\' && i + 1 < text.Length)
                {
                    token.Append(text[++i]);
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
            }
            if (token.Length > 0)
            {
                tokens.Add(token.ToString());
            }
            return tokens;
        }
    }
}
