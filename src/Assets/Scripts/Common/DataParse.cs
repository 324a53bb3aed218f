/*
 * Converts network structs to and from little-endian byte arrays with no padding. Fields are taken
 * in metadata-token order, nested structs are inlined and fixed-length arrays are expanded. Field
 * layouts, wire sizes and the packed test are computed once per type and cached in concurrent
 * dictionaries. Read and Write walk the same layout: primitives go through BinaryPrimitives,
 * structs whose memory layout already matches the wire use a pinned block copy, and all others are
 * handled field by field through reflection. GetField and SetField handle packed structs by
 * serializing the whole box and working at the field's byte offset.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// 网络结构体与字节流互转。
/// 字段按声明顺序紧密排列(不补齐)，小端；数组长度取 MyType(或 MarshalAs 的 SizeConst)；嵌套结构体内联。
/// 数据不足结构体长度时，有多少读多少，其余字段为 0。
/// 没有数组、没有补齐的结构体(如 Pack = 1 的 byte 加 int)，字段可能不对齐：反射读写不对齐的字段在 ARM64 上会使进程崩溃，
/// 这样的结构体整块按内存拷贝，它的字段用 GetField / SetField 读写。
/// </summary>
public static class DataParse
{
    /// <summary>
    /// 加密包头 EncryptHead 的标识，大于接收缓冲(8192)，明文包长不会等于它
    /// </summary>
    public const uint ENCRYPT_MAGIC = 0x3DE5C0DE;

    /// <summary>
    /// Layout entry for one field: the FieldInfo plus its fixed element count, so attributes are
    /// read only once per type.
    /// </summary>
    private class FieldLayout
    {
        public FieldInfo Field;
        public int Count;                   // 数组长度; -1 表示不是数组
    }

    /// <summary>
    /// Wire-ordered field list per type, built on first use by LayoutOf.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, FieldLayout[]> Layouts = new ConcurrentDictionary<Type, FieldLayout[]>();

    /// <summary>
    /// Wire size in bytes per type, with nested structs and full array lengths included.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, int> Sizes = new ConcurrentDictionary<Type, int>();

    /// <summary>
    /// Cached IsPacked result per type.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, bool> Packed = new ConcurrentDictionary<Type, bool>();

    /// <summary>
    /// Returns the wire size, which can be smaller than Marshal.SizeOf because padding is not
    /// counted.
    /// </summary>
    public static int GetStructLength<T>()
    {
        return SizeOf(typeof(T));
    }

    public static byte[] StructToBytes<T>(T t)
    {
        return StructToBytes(t, typeof(T));
    }

    private static byte[] StructToBytes(object value, Type type)
    {
        // The buffer starts zeroed at the full wire size, so any bytes that Write skips stay 0.
        byte[] buffer = new byte[SizeOf(type)];
        int offset = 0;
        Write(buffer, ref offset, type, value);
        return buffer;
    }

    public static T BytesToStruct<T>(byte[] data)
    {
        return (T)BytesToStruct(data, typeof(T));
    }

    public static object BytesToStruct(byte[] data, Type type)
    {
        byte[] buffer = new byte[SizeOf(type)];
        // Copying into a buffer of exactly the struct's size means short data leaves the trailing
        // bytes zero and extra data is ignored. For example, 6 bytes for a struct of int plus int
        // fill the first int, and the second int gets only its low two bytes from the data.
        Buffer.BlockCopy(data, 0, buffer, 0, Math.Min(data.Length, buffer.Length));
        int offset = 0;
        return Read(buffer, ref offset, type);
    }

    /// <summary>
    /// 结构体(装箱)一个字段的值
    /// </summary>
    public static object GetField(object box, FieldInfo field)
    {
        // Non-packed boxes are read directly by reflection. Packed ones are serialized and read at
        // the field's wire offset, so reflection never touches a possibly unaligned field.
        if (!IsPacked(box.GetType()))
        {
            return field.GetValue(box);
        }
        int offset = OffsetOf(field);
        return Read(StructToBytes(box, box.GetType()), ref offset, field.FieldType);
    }

    /// <summary>
    /// 设置结构体(装箱)一个字段的值，返回设置后的结构体
    /// </summary>
    public static object SetField(object box, FieldInfo field, object value)
    {
        if (!IsPacked(box.GetType()))
        {
            field.SetValue(box, value);
            return box;
        }
        // A packed box is rebuilt from the modified bytes, so callers must use the returned object
        // rather than the box they passed in.
        byte[] bytes = StructToBytes(box, box.GetType());
        int offset = OffsetOf(field);
        Write(bytes, ref offset, field.FieldType, value);
        return BytesToStruct(bytes, box.GetType());
    }

    /// <summary>
    /// 连续的多个结构体，个数 = 数据长度 / 结构体长度
    /// </summary>
    public static List<T> ByteListToStructList<T>(byte[] data)
    {
        int size = SizeOf(typeof(T));
        List<T> list = new List<T>();
        // Trailing bytes shorter than one struct are dropped, and a zero-size type yields an empty
        // list instead of looping forever. For example, 20 bytes of an 8-byte struct give 2 items.
        for (int offset = 0; size > 0 && offset + size <= data.Length; )
        {
            list.Add((T)Read(data, ref offset, typeof(T)));
        }
        return list;
    }

    /// <summary>
    /// The parameter order is destination first, unlike Buffer.BlockCopy, which takes the source
    /// first.
    /// </summary>
    public static void MemCpy(byte[] dst, byte[] src, int dstOffset, int srcOffset, int count)
    {
        Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
    }

    /// <summary>
    /// 取出前 length 个字节，rest 为剩余的字节
    /// </summary>
    public static byte[] ReceiveData(byte[] data, out byte[] rest, int length)
    {
        // A length larger than the data is clamped, so head takes everything and rest is empty.
        // For example, 10 bytes with length 4 give a 4-byte head and a 6-byte rest.
        length = Math.Min(length, data.Length);
        byte[] head = new byte[length];
        rest = new byte[data.Length - length];
        Buffer.BlockCopy(data, 0, head, 0, length);
        Buffer.BlockCopy(data, length, rest, 0, rest.Length);
        return head;
    }

    private static FieldLayout[] LayoutOf(Type type)
    {
        // Public and private instance fields are all included, so every instance field becomes
        // part of the wire format. Sorting by metadata token keeps the field declaration order.
        return Layouts.GetOrAdd(type, t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .OrderBy(f => f.MetadataToken)
            .Select(f => new FieldLayout { Field = f, Count = f.FieldType.IsArray ? ArrayLength(f) : -1 })
            .ToArray());
    }

    private static int ArrayLength(FieldInfo field)
    {
        // MyType takes precedence over MarshalAs. An array field with neither attribute gets
        // length 0 and occupies no bytes.
        MyTypeAttribute myType = field.GetCustomAttribute<MyTypeAttribute>();
        if (myType != null)
        {
            return myType.Length;
        }
        MarshalAsAttribute marshalAs = field.GetCustomAttribute<MarshalAsAttribute>();
        return marshalAs != null ? marshalAs.SizeConst : 0;
    }

    /// <summary>
    /// 没有数组、引用、bool、char，且按 Marshal 的排列也没有补齐：内存中的排列就是网络上的排列
    /// </summary>
    private static bool IsPacked(Type type)
    {
        // Packed means a non-enum struct made only of blittable primitives and array-free nested
        // structs, whose Marshal.SizeOf equals its wire size. For example, int plus byte has a
        // wire size of 5 but a Marshal size of 8, so it is walked field by field.
        return Packed.GetOrAdd(type, t => t.IsValueType && !t.IsEnum && PrimitiveSize(t) == 0 && IsBlittable(t) && Marshal.SizeOf(t) == SizeOf(t));
    }

    private static bool IsBlittable(Type type)
    {
        // bool and char are excluded because their marshalled forms can differ from the 1-byte and
        // 2-byte wire forms used here.
        if (type == typeof(bool) || type == typeof(char))
        {
            return false;
        }
        // A nested struct qualifies only if none of its fields is an array and all of them are
        // blittable, checked recursively. Strings and other reference types fail both tests.
        return PrimitiveSize(type) > 0 || (type.IsValueType && LayoutOf(type).All(f => f.Count < 0 && IsBlittable(f.Field.FieldType)));
    }

    private static int OffsetOf(FieldInfo field)
    {
        // Sums the wire sizes of the fields before this one in the declaring type, giving an
        // offset from that struct's start. For example, with fields int, short, int, the third
        // field is at 6.
        return LayoutOf(field.DeclaringType).TakeWhile(f => f.Field != field).Sum(f => f.Count < 0 ? SizeOf(f.Field.FieldType) : f.Count * SizeOf(f.Field.FieldType.GetElementType()));
    }

    /// <summary>
    /// 无补齐的结构体与字节整块拷贝
    /// </summary>
    private static object CopyPacked(byte[] data, int offset, Type type, object value)
    {
        // Pinning stops the array from moving while its raw address is in use. The finally block
        // releases the pin even if marshalling throws.
        GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
        try
        {
            IntPtr at = handle.AddrOfPinnedObject() + offset;
            // A null value means read: a new struct is built from the bytes at offset. Otherwise
            // the value's bytes are written over the buffer there.
            if (value == null)
            {
                return Marshal.PtrToStructure(at, type);
            }
            // Passing false is enough because packed structs contain no references that would need
            // freeing.
            Marshal.StructureToPtr(value, at, false);
            return value;
        }
        finally
        {
            handle.Free();
        }
    }

    private static int SizeOf(Type type)
    {
        // Primitives and enums use their fixed size. A struct's size is the sum of its fields,
        // with each array counting Count times its element size. For example, a MyType(50) byte
        // array plus an int gives 54.
        return Sizes.GetOrAdd(type, t =>
        {
            int primitive = PrimitiveSize(t);
            if (primitive > 0)
            {
                return primitive;
            }
            if (!t.IsValueType)
            {
                // Classes and strings are rejected, so every wire field must be a primitive, an
                // enum, a struct, or a fixed array of these.
                throw new ArgumentException("DataParse: " + t + " is not a struct");
            }
            return LayoutOf(t).Sum(f => f.Count < 0 ? SizeOf(f.Field.FieldType) : f.Count * SizeOf(f.Field.FieldType.GetElementType()));
        });
    }

    private static int PrimitiveSize(Type type)
    {
        // GetTypeCode maps an enum to its underlying integer type, so an enum gets that type's
        // size. Other codes, such as Decimal, String or Object, return 0, meaning not a primitive.
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean:
            case TypeCode.Byte:
            case TypeCode.SByte:
                return 1;
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Char:
                return 2;
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Single:
                return 4;
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Double:
                return 8;
            default:
                return 0;
        }
    }

    private static object Read(byte[] data, ref int offset, Type type)
    {
        if (PrimitiveSize(type) > 0)
        {
            object value = ReadPrimitive(new ReadOnlySpan<byte>(data, offset, PrimitiveSize(type)), type);
            offset += PrimitiveSize(type);
            // ReadPrimitive returns the underlying integer, so enum fields are converted back to
            // the enum type before being stored.
            return type.IsEnum ? Enum.ToObject(type, value) : value;
        }
        // Packed structs are block-copied so reflection never reads their possibly unaligned
        // fields.
        if (IsPacked(type))
        {
            object packed = CopyPacked(data, offset, type, null);
            offset += SizeOf(type);
            return packed;
        }
        // Activator gives a boxed default struct, and SetValue fills that same box field by field
        // before it is returned.
        object result = Activator.CreateInstance(type);
        foreach (FieldLayout layout in LayoutOf(type))
        {
            if (layout.Count < 0)
            {
                // Nested fields advance the shared offset, which reads nested structs inline.
                layout.Field.SetValue(result, Read(data, ref offset, layout.Field.FieldType));
                continue;
            }
            Type elementType = layout.Field.FieldType.GetElementType();
            // Arrays always get their declared Count elements, however many bytes the sender
            // intended.
            Array array = Array.CreateInstance(elementType, layout.Count);
            for (int i = 0; i < layout.Count; i++)
            {
                array.SetValue(Read(data, ref offset, elementType), i);
            }
            layout.Field.SetValue(result, array);
        }
        return result;
    }

    private static object ReadPrimitive(ReadOnlySpan<byte> span, Type type)
    {
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return span[0] != 0;
            case TypeCode.Byte: return span[0];
            case TypeCode.SByte: return (sbyte)span[0];
            case TypeCode.Int16: return BinaryPrimitives.ReadInt16LittleEndian(span);
            case TypeCode.UInt16: return BinaryPrimitives.ReadUInt16LittleEndian(span);
            case TypeCode.Char: return (char)BinaryPrimitives.ReadUInt16LittleEndian(span);
            case TypeCode.Int32: return BinaryPrimitives.ReadInt32LittleEndian(span);
            case TypeCode.UInt32: return BinaryPrimitives.ReadUInt32LittleEndian(span);
            case TypeCode.Single: return BinaryPrimitives.ReadSingleLittleEndian(span);
            case TypeCode.Int64: return BinaryPrimitives.ReadInt64LittleEndian(span);
            case TypeCode.UInt64: return BinaryPrimitives.ReadUInt64LittleEndian(span);
            // Only Double reaches the default branch, because callers pass only types with a
            // nonzero PrimitiveSize.
            default: return BinaryPrimitives.ReadDoubleLittleEndian(span);
        }
    }

    private static void Write(byte[] buffer, ref int offset, Type type, object value)
    {
        int size = PrimitiveSize(type);
        if (size > 0)
        {
            // GetTypeCode turns an enum into its underlying integer code, so enums are written as
            // plain integers.
            WritePrimitive(new Span<byte>(buffer, offset, size), Type.GetTypeCode(type), value);
            offset += size;
            return;
        }
        if (IsPacked(type))
        {
            CopyPacked(buffer, offset, type, value);
            offset += SizeOf(type);
            return;
        }
        foreach (FieldLayout layout in LayoutOf(type))
        {
            object fieldValue = layout.Field.GetValue(value);
            if (layout.Count < 0)
            {
                Write(buffer, ref offset, layout.Field.FieldType, fieldValue);
                continue;
            }
            Type elementType = layout.Field.FieldType.GetElementType();
            Array array = (Array)fieldValue;
            int elementSize = SizeOf(elementType);
            for (int i = 0; i < layout.Count; i++)
            {
                // Only the first Count elements are written, so a longer array is cut off. For
                // example, Count 50 with a 60-byte array writes 50 bytes.
                if (array != null && i < array.Length)
                {
                    Write(buffer, ref offset, elementType, array.GetValue(i));
                }
                else
                {
                    offset += elementSize;  // 数组不足长度的部分补 0
                }
            }
        }
    }

    private static void WritePrimitive(Span<byte> span, TypeCode code, object value)
    {
        switch (code)
        {
            case TypeCode.Boolean: span[0] = (bool)value ? (byte)1 : (byte)0; break;
            case TypeCode.Byte:
            // Convert.ToInt64 accepts any boxed integer or enum, and the cast keeps only the low
            // byte. For example, 300 becomes 44.
            case TypeCode.SByte: span[0] = (byte)Convert.ToInt64(value); break;
            case TypeCode.Int16:
            case TypeCode.UInt16:
            // Signed and unsigned 16-bit values share one write because their low 16 bits are the
            // same. For example, -1 is written as FF FF.
            case TypeCode.Char: BinaryPrimitives.WriteUInt16LittleEndian(span, (ushort)Convert.ToInt64(value)); break;
            case TypeCode.Int32:
            case TypeCode.UInt32: BinaryPrimitives.WriteUInt32LittleEndian(span, (uint)Convert.ToInt64(value)); break;
            // The field value must be a boxed float; unboxing any other type throws
            // InvalidCastException.
            case TypeCode.Single: BinaryPrimitives.WriteSingleLittleEndian(span, (float)value); break;
            case TypeCode.Int64: BinaryPrimitives.WriteInt64LittleEndian(span, Convert.ToInt64(value)); break;
            // ToUInt64 is used here because values above long.MaxValue would overflow ToInt64.
            case TypeCode.UInt64: BinaryPrimitives.WriteUInt64LittleEndian(span, Convert.ToUInt64(value)); break;
            default: BinaryPrimitives.WriteDoubleLittleEndian(span, (double)value); break;
        }
    }
}
