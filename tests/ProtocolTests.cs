/*
 * Checks every concrete message type in the ProtocolBase assembly through two round trips: binary
 * Pack and Unpack, and the text form from DefaultToString and DefaultParse. Filled builds a
 * message whose payload fields hold distinct non-default values, recursing through Sample into
 * arrays and nested messages. AssertSame then walks both objects field by field and reports the
 * first mismatch with a path such as Name.field[1].inner. Two further tests pin down the
 * sbyte-array packer and the hex parse helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// Yields one type name for each concrete subclass that has a parameterless constructor, since
    /// the tests create instances with Activator.
    /// </summary>
    public static IEnumerable<object[]> MessageTypes()
    {
        return typeof(ProtocolBase).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(ProtocolBase)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => new object[] { t.FullName });
    }

    /// <summary>
    /// These are the payload fields: public instance fields that are not readonly and are not
    /// declared on ProtocolBase itself.
    /// </summary>
    static IEnumerable<FieldInfo> Fields(Type t)
    {
        return t.GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.DeclaringType != typeof(ProtocolBase) && !f.IsInitOnly);
    }

    // Distinct, non-default values of the field types the messages use, nested records and arrays filled too.
    static object Sample(Type t, int seed, int depth)
    {
        if (t == typeof(string)) return "s" + seed;
        if (t == typeof(bool)) return true;
        if (t == typeof(double)) return seed + 0.5;
        if (t == typeof(float)) return seed + 0.25f;
        if (t.IsEnum) return Enum.ToObject(t, 1);
        // seed % 100 + 1 keeps each value between 1 and 100, so it fits every primitive, including
        // byte and sbyte; seed 1 gives 2.
        if (t.IsPrimitive) return Convert.ChangeType(seed % 100 + 1, t);
        if (t.IsArray)
        {
            // Arrays hold two elements until depth passes 2 and are empty after that, which stops
            // the recursion through nested arrays of records.
            Array a = Array.CreateInstance(t.GetElementType(), depth > 2 ? 0 : 2);
            for (int i = 0; i < a.Length; i++) a.SetValue(Sample(t.GetElementType(), seed + i + 1, depth + 1), i);
            return a;
        }
        // A nested message gets seed * 7, so its values differ from its parent's.
        if (typeof(ProtocolBase).IsAssignableFrom(t)) return Filled(t, seed * 7, depth + 1);
        return null;
    }

    static ProtocolBase Filled(Type t, int seed, int depth)
    {
        ProtocolBase p = (ProtocolBase)Activator.CreateInstance(t);
        foreach (FieldInfo f in Fields(t))
        {
            // seed++ gives each field its own value. For a message with a string and an int filled
            // from seed 1, the string gets "s1" and the int gets 2 % 100 + 1 = 3.
            object v = Sample(f.FieldType, seed++, depth);
            // When Sample does not know a type it returns null, and the field keeps its default.
            if (v != null) f.SetValue(p, v);
        }
        return p;
    }

    static void AssertSame(object expected, object actual, string path)
    {
        if (expected is ProtocolBase)
        {
            Assert.NotNull(actual);
            foreach (FieldInfo f in Fields(expected.GetType()))
                AssertSame(f.GetValue(expected), f.GetValue(actual), path + "." + f.Name);
        }
        else if (expected is Array && !(expected is byte[] b && b.Length == 0))
        {
            object[] e = ((IEnumerable)expected).Cast<object>().ToArray();
            object[] a = ((IEnumerable)actual).Cast<object>().ToArray();
            Assert.True(e.Length == a.Length, path + " length");
            for (int i = 0; i < e.Length; i++) AssertSame(e[i], a[i], path + "[" + i + "]");
        }
        else
        {
            Assert.True(Equals(expected, actual), path + ": " + expected + " != " + actual);
        }
    }

    [Theory]
    [MemberData(nameof(MessageTypes))]
    public void PacksToBytesAndUnpacksToEqualFields(string typeName)
    {
        Type t = typeof(ProtocolBase).Assembly.GetType(typeName);
        ProtocolBase sent = Filled(t, 1, 0);
        sent.Pack();
        // The ID must be readable from the packed bytes alone.
        Assert.Equal(sent.ID, ProtocolBase.UnpackProtocolID(sent.Data));

        ProtocolBase received = (ProtocolBase)Activator.CreateInstance(t);
        received.Unpack(sent.Data);
        // UnpackedIndex equal to the data length shows that Unpack consumed exactly the bytes Pack
        // wrote.
        Assert.Equal(sent.Data.Length, received.UnpackedIndex);
        AssertSame(sent, received, t.Name);
    }

    [Theory]
    [MemberData(nameof(MessageTypes))]
    public void TextFormParsesBackToEqualFields(string typeName)
    {
        Type t = typeof(ProtocolBase).Assembly.GetType(typeName);
        ProtocolBase sent = Filled(t, 1, 0);
        string text = sent.DefaultToString();

        ProtocolBase parsed = (ProtocolBase)Activator.CreateInstance(t);
        string rest = text;
        Assert.True(parsed.DefaultParse(ref rest), text);
        // DefaultParse must consume the whole text and leave rest empty.
        Assert.Equal("", rest);
        AssertSame(sent, parsed, t.Name);
    }

    [Fact]
    public void AnSbyteArrayUnpacksAsPackedAndTheNextValueAfterIt()
    {
        BinaryPacker packer = new BinaryPacker();
        packer.PackArray(new sbyte[] { -1, 2, 3 });
        packer.PackU16(0x1234);
        BinaryUnpacker unpacker = new BinaryUnpacker(packer.GetBuffer());
        Assert.Equal(new sbyte[] { -1, 2, 3 }, unpacker.GetArray_sbyte());
        // Reading the U16 after the array checks that the array read stops exactly where its bytes
        // end.
        Assert.Equal(0x1234, unpacker.GetU16());
        Assert.Equal(packer.Count, unpacker.Index);
    }

    [Fact]
    public void ParseHelpersReadTwosComplementHexAndRejectBadTokens()
    {
        // Each token ends with a comma, and each helper moves p past the token it reads. As an
        // int, ffffffff is -1 in two's complement; as a byte, ff is 255; 1 reads as true; and x is
        // rejected as a long.
        string p = "ffffffff,ff,1,x,";
        int n = 0; byte b = 0; bool flag = false; long l = 0;
        Assert.True(ProtocolBase.ParseInt(ref p, ref n));
        Assert.Equal(-1, n);
        Assert.True(ProtocolBase.ParseByte(ref p, ref b));
        Assert.Equal(255, b);
        Assert.True(ProtocolBase.ParseBool(ref p, ref flag));
        Assert.True(flag);
        Assert.False(ProtocolBase.ParseLong(ref p, ref l));
        string missingComma = "12";
        // A token with no closing comma is rejected.
        Assert.False(ProtocolBase.ParseInt(ref missingComma, ref n));
    }
}
