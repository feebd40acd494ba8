/*
 * Exercises every generated protobuf message type in the assembly that holds PlayerVO, by
 * reflection. Each type is filled with non-default values, encoded with
 * HotFixTools.NetMessageToBytes, parsed back through its static Parser and encoded again. A
 * hand-built byte array then checks that repeated int32 fields read both packed and unpacked forms
 * and that unknown fields are skipped.
 */
using System;
using System.Collections;
using System.Linq;
using Google.Protobuf;
using HotFix;
using Proto.HotFix;
using Xunit;

public class ProtoTests
{
    /// <summary>A message with every field set: scalars non-default, nested messages filled, two entries per repeated field.</summary>
    private static object Fill(Type t, int nDepth)
    {
        object a = Activator.CreateInstance(t);
        // Only properties declared on the message type itself are set, so inherited ones are left
        // out.
        foreach (var p in t.GetProperties().Where(p => p.DeclaringType == t))
        {
            Type tp = p.PropertyType;
            // Ints get 300 plus the depth, which needs a multi-byte varint, and longs get 2^40.
            // Strings use non-ASCII text so UTF-8 lengths are tested. Nested messages recurse one
            // level deeper, which is why a depth-1 name reads 名字1.
            if (tp == typeof(int)) p.SetValue(a, 300 + nDepth);
            else if (tp == typeof(long)) p.SetValue(a, 1L << 40);
            else if (tp == typeof(string)) p.SetValue(a, "名字" + nDepth);
            else if (tp == typeof(bool)) p.SetValue(a, true);
            else if (typeof(IMessage).IsAssignableFrom(tp) && p.CanWrite) p.SetValue(a, Fill(tp, nDepth + 1));
            else if (tp.Name.StartsWith("RepeatedField"))
            {
                // Repeated fields have no setter, so the existing list is fetched and filled
                // through its Add(T). Int elements get 1 and 2, and any other element type is
                // treated as a message and filled recursively.
                Type tElem = tp.GetGenericArguments()[0];
                object list = p.GetValue(a);
                for (int i = 0; i < 2; i++)
                    tp.GetMethod("Add", new[] { tElem }).Invoke(list, new[] { tElem == typeof(int) ? (object)(i + 1) : Fill(tElem, nDepth + 1) });
            }
        }
        return a;
    }

    private static IMessage Parse(Type t, byte[] arr)
    {
        // Generated messages expose a static Parser property. Its ParseFrom(byte[]) is called by
        // reflection because the parser's type depends on t.
        object aParser = t.GetProperty("Parser").GetValue(null);
        return (IMessage)aParser.GetType().GetMethod("ParseFrom").Invoke(aParser, new object[] { arr });
    }

    [Fact]
    public void EveryMessageRoundTripsAndDefaultsStayOffTheWire()
    {
        // Takes every concrete IMessage type in the proto assembly. The count check makes the test
        // fail if the scan finds fewer than 17.
        var ltTypes = typeof(PlayerVO).Assembly.GetTypes().Where(t => typeof(IMessage).IsAssignableFrom(t) && !t.IsInterface).ToList();
        Assert.True(ltTypes.Count >= 17);
        foreach (Type t in ltTypes)
        {
            var a = (IMessage)Fill(t, 0);
            byte[] arr = HotFixTools.NetMessageToBytes(a);
            // The byte count must equal CalculateSize, and the parsed copy must encode to
            // identical bytes. A fresh instance must encode to nothing, because proto3 leaves
            // default values off the wire.
            Assert.Equal(a.CalculateSize(), arr.Length);
            IMessage b = Parse(t, arr);
            Assert.Equal(arr, HotFixTools.NetMessageToBytes(b));
            Assert.Empty(HotFixTools.NetMessageToBytes((IMessage)Activator.CreateInstance(t)));
        }
        // Spot checks: the player name is filled at depth 1, and repeated fields, whether of
        // messages or of ints, hold two entries, 1 and 2 for ints.
        var aLogin = (PlayerLogin_S2C)Parse(typeof(PlayerLogin_S2C), HotFixTools.NetMessageToBytes((IMessage)Fill(typeof(PlayerLogin_S2C), 0)));
        Assert.Equal("名字1", aLogin.Player.Name);
        var aSkill = (PlayerInitSkillInfo_S2C)Parse(typeof(PlayerInitSkillInfo_S2C), HotFixTools.NetMessageToBytes((IMessage)Fill(typeof(PlayerInitSkillInfo_S2C), 0)));
        Assert.Equal(2, aSkill.SkillInfoData[1].TalentData.Count);
        Assert.Equal(new[] { 1, 2 }, aSkill.Group[0].SkillId.ToArray());
    }

    [Fact]
    public void RepeatedInt32ReadsPackedAndUnpackedAndUnknownFieldsAreSkipped()
    {
        // Field 99 (varint) and field 98 (length-delimited) are unknown; field 5 comes unpacked (tag 40) and packed (tag 42).
        byte[] arr = { 0x98, 0x06, 0x07, 40, 5, 0x92, 0x06, 0x02, 0x41, 0x42, 42, 0x03, 0x06, 0xAC, 0x02, 8, 3 };
        // The parse must keep the values from both the unpacked and the packed encodings of the
        // field in wire order, and must still read MainLv despite the unknown fields.
        var a = PlayerInitChuangguanInfo_S2C.Parser.ParseFrom(arr);
        Assert.Equal(new[] { 5, 6, 300 }, a.ReceiveRewardData.ToArray());
        Assert.Equal(3, a.MainLv);
    }
}
