// The stand-in for the platform's servers (B bootstrap, Z lobby/login, W room/game, F family) and web
// service: script values into struct fields, and struct types found by name. It holds no game rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace StandIn
{
    /// <summary>
    /// What a value may refer to: the request struct ($field) and the actual ports (@kind).
    /// </summary>
    public class Context
    {
        public object Request;
        public Func<string, int> Port;
        public Dictionary<Rule, bool> Started;      // the connection's message rules with 'after' or 'until': answering or not
        public byte[] Rest;
    }

    public static class Values
    {
        private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly ConcurrentDictionary<string, Type> Structs = new ConcurrentDictionary<string, Type>();

        private static readonly Regex Step = new Regex(@"^(\w+)(?:\[(\d+)\])?$");

        /// <summary>
        /// A struct of Assembly-CSharp by name: the global namespace first, then any namespace; or namespace-qualified.
        /// </summary>
        public static Type FindStruct(string name)
        {
            return Structs.GetOrAdd(name, n =>
            {
                Type[] types;
                try
                {
                    types = typeof(DataParse).Assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                List<Type> structs = types.Where(t => t.IsValueType && !t.IsEnum).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
                Type found = structs.FirstOrDefault(t => t.Namespace == null && !t.IsNested && t.Name == n)
                    ?? structs.FirstOrDefault(t => t.FullName.Replace('+', '.') == n)
                    ?? structs.FirstOrDefault(t => t.Name == n);
                if (found == null)
                {
                    throw new FormatException("no struct named '" + n + "' in Assembly-CSharp");
                }
                return found;
            });
        }

        /// <summary>
        /// Throws when the dotted path does not name a field of the struct.
        /// </summary>
        public static void CheckPath(Type type, string path)
        {
            foreach (string step in path.Split('.'))
            {
                Match match = Step.Match(step);
                FieldInfo field = match.Success ? type.GetField(match.Groups[1].Value, Instance) : null;
                if (field == null)
                {
                    throw new FormatException(type.Name + " has no field '" + path + "'");
                }
                type = field.FieldType;
                if (match.Groups[2].Success)
                {
                    if (!type.IsArray)
                    {
                        throw new FormatException("'" + path + "': " + field.Name + " is not an array");
                    }
                    type = type.GetElementType();
                }
            }
        }

        /// <summary>
        /// A struct with the items' fields set, packed by DataParse; or the 4 bytes of an int item.
        /// </summary>
        public static byte[] Build(Item item, Context context)
        {
            if (item.Int != null)
            {
                return BitConverter.GetBytes((uint)ToLong(Resolve(item.Int, context)));
            }
            if (item.Rest)
            {
                return context.Rest;
            }
            object box = DataParse.BytesToStruct(new byte[0], item.Struct);
            foreach (Assignment field in item.Fields)
            {
                box = Set(box, item.Struct, field.Path.Split('.'), 0, Resolve(field, context));
            }
            MethodInfo pack = typeof(DataParse).GetMethod("StructToBytes").MakeGenericMethod(item.Struct);
            return (byte[])pack.Invoke(null, new object[] { box });
        }

        public static byte[] Build(Reply reply, Context context)
        {
            MemoryStream body = new MemoryStream();
            foreach (Item item in reply.Items)
            {
                body.Write(Build(item, context));
            }
            NetMessageHead head = new NetMessageHead
            {
                dwMessageSize = (uint)(24 + body.Length),
                dwMainID = reply.Main,
                dwAssistantID = reply.Assistant,
                dwHandleCode = reply.Handle,
            };
            return DataParse.StructToBytes(head).Concat(body.ToArray()).ToArray();
        }

        /// <summary>
        /// Whether the request's field holds the condition's value.
        /// </summary>
        public static bool Holds(object request, Assignment condition, Context context)
        {
            object actual = Get(request, condition.Path);
            object copy = actual is Array array ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : null;
            object expected = Convert(Resolve(condition, context), actual.GetType(), copy);
            if (actual is byte[] bytes)
            {
                return Text(bytes) == Text((byte[])expected);
            }
            if (actual is Array left)
            {
                return left.Cast<object>().SequenceEqual(((Array)expected).Cast<object>());
            }
            return actual.Equals(expected);
        }

        public static object Get(object box, string path)
        {
            foreach (string step in path.Split('.'))
            {
                Match match = Step.Match(step);
                box = DataParse.GetField(box, box.GetType().GetField(match.Groups[1].Value, Instance));
                if (match.Groups[2].Success)
                {
                    box = ((Array)box).GetValue(int.Parse(match.Groups[2].Value));
                }
            }
            return box;
        }

        /// <summary>
        /// Sets the path below current (a boxed struct, array or value of the given type) and returns the new value.
        /// </summary>
        private static object Set(object current, Type type, string[] steps, int at, object value)
        {
            if (at == steps.Length)
            {
                return Convert(value, type, current);
            }
            Match match = Step.Match(steps[at]);
            FieldInfo field = type.GetField(match.Groups[1].Value, Instance);
            object child = DataParse.GetField(current, field);
            if (match.Groups[2].Success)
            {
                Array array = (Array)child;
                int index = int.Parse(match.Groups[2].Value);
                if (index >= array.Length)
                {
                    throw new FormatException("'" + steps[at] + "' is past the array's length " + array.Length);
                }
                array.SetValue(Set(array.GetValue(index), array.GetType().GetElementType(), steps, at + 1, value), index);
            }
            else
            {
                return DataParse.SetField(current, field, Set(child, field.FieldType, steps, at + 1, value));
            }
            return current;
        }

        /// <summary>
        /// The value as written (text), the request's field ($), or a port (@).
        /// </summary>
        private static object Resolve(Assignment value, Context context)
        {
            if (value.Quoted)
            {
                return value.Value;
            }
            if (value.Value.StartsWith("$"))
            {
                if (context.Request == null)
                {
                    throw new InvalidOperationException(value.Value + ": no request struct to copy from");
                }
                return Get(context.Request, value.Value.Substring(1));
            }
            if (value.Value.StartsWith("@"))
            {
                return (long)context.Port(value.Value.Substring(1));
            }
            return value.Value;
        }

        /// <summary>
        /// Converts a value to the type of a field; an array is filled in place (current holds its length).
        /// </summary>
        private static object Convert(object value, Type type, object current)
        {
            if (type.IsArray)
            {
                Array array = (Array)current;
                Type element = type.GetElementType();
                Array.Clear(array);
                if (value is Array from)
                {
                    for (int i = 0; i < Math.Min(from.Length, array.Length); i++)
                    {
                        array.SetValue(Convert(from.GetValue(i), element, array.GetValue(i)), i);
                    }
                }
                else if ((element == typeof(byte) || element == typeof(sbyte)) && !IsNumberList(value))
                {
                    byte[] text = Encoding.UTF8.GetBytes(value.ToString());
                    Buffer.BlockCopy(text, 0, array, 0, Math.Min(text.Length, array.Length));
                }
                else
                {
                    string[] parts = value.ToString().Split(',');
                    for (int i = 0; i < Math.Min(parts.Length, array.Length); i++)
                    {
                        array.SetValue(Convert(parts[i].Trim(), element, array.GetValue(i)), i);
                    }
                }
                return array;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, ToLong(value));
            }
            if (!type.IsPrimitive)
            {
                if (value != null && value.GetType() == type)
                {
                    return value;
                }
                throw new FormatException("cannot write '" + value + "' into a " + type.Name);
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Single:
                    return (float)ToDouble(value);
                case TypeCode.Double:
                    return ToDouble(value);
                case TypeCode.Boolean:
                    return ToLong(value) != 0;
                default:
                    long number = ToLong(value);
                    switch (Type.GetTypeCode(type))
                    {
                        case TypeCode.Byte: return (byte)number;
                        case TypeCode.SByte: return (sbyte)number;
                        case TypeCode.Int16: return (short)number;
                        case TypeCode.UInt16: return (ushort)number;
                        case TypeCode.Char: return (char)number;
                        case TypeCode.Int32: return (int)number;
                        case TypeCode.UInt32: return (uint)number;
                        case TypeCode.UInt64: return (ulong)number;
                        default: return number;
                    }
            }
        }

        /// <summary>
        /// Numbers separated by commas (1,2,3), which fill a byte array as numbers rather than as text.
        /// </summary>
        private static bool IsNumberList(object value)
        {
            string text = value as string;
            return text != null && text.Contains(",") && text.Split(',').All(part => Regex.IsMatch(part.Trim(), "^(-?[0-9]+|0[xX][0-9a-fA-F]+)$"));
        }

        private static long ToLong(object value)
        {
            switch (value)
            {
                case string text: return ParseNumber(text);
                case byte[] bytes: return ParseNumber(Text(bytes));
                case bool flag: return flag ? 1 : 0;
                case float single: return (long)single;
                case double number: return (long)number;
                case ulong big: return (long)big;
                default: return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
        }

        private static double ToDouble(object value)
        {
            if (value is string text)
            {
                return double.Parse(text, CultureInfo.InvariantCulture);
            }
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A decimal or 0x hex number, true/false, or a dotted IPv4 address (first octet in the low byte).
        /// </summary>
        public static long ParseNumber(string text)
        {
            text = text.Trim();
            if (text == "true" || text == "false")
            {
                return text == "true" ? 1 : 0;
            }
            if (text.StartsWith("0x") || text.StartsWith("0X"))
            {
                return (long)ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            string[] octets = text.Split('.');
            if (octets.Length == 4 && octets.All(o => byte.TryParse(o, NumberStyles.None, CultureInfo.InvariantCulture, out byte _)))
            {
                return BitConverter.ToUInt32(octets.Select(o => byte.Parse(o, CultureInfo.InvariantCulture)).ToArray(), 0);
            }
            if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long number))
            {
                return number;
            }
            throw new FormatException("'" + text + "' is not a number");
        }

        /// <summary>
        /// UTF-8 text up to the first NUL.
        /// </summary>
        public static string Text(byte[] bytes)
        {
            int end = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, end < 0 ? bytes.Length : end);
        }
    }
}
