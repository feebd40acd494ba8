/*
 * Holds a hero's Sn and Lv as a protobuf message and converts it to and from the wire format by
 * hand. WriteTo emits each field as a varint behind its tag and skips any field left at 0.
 * CalculateSize must count exactly the bytes WriteTo emits, because an enclosing writer uses that
 * count as the length prefix. MergeFrom reads tags until the stream ends, overwrites a field each
 * time its tag appears, and skips any other tag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  public sealed class HeroInfoVO : pb::IMessage {
    /// <summary>
    /// One shared parser; its factory gives each parse a fresh, zeroed instance, which MergeFrom
    /// then fills.
    /// </summary>
    private static readonly pb::MessageParser<HeroInfoVO> _parser = new pb::MessageParser<HeroInfoVO>(() => new HeroInfoVO());

    /// <summary>Field number for the "sn" field.</summary>
    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroInfoVO> Parser { get { return _parser; } }

    /// <summary>
    /// sn (int32)
    ///英雄配置id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    /// <summary>Field number for the "lv" field.</summary>
    public const int LvFieldNumber = 2;
    private int lv_;

    /// <summary>
    /// lv (int32)
    ///等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with the varint wire type (1 << 3 | 0). A 0 is left off the wire, so a
      // reader sees it as the default.
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Sn = input.ReadInt32();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
