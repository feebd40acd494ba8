/*
 * A protobuf message with two int32 fields, Key as field 1 and Value as field 2. WriteTo,
 * CalculateSize and MergeFrom must agree on the same tags: 8 for field 1 and 16 for field 2, both
 * varint. A zero field is left off the wire, so a zero and a missing field read back the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
//  通用结构
namespace Proto.HotFix {

  /// <summary>
  /// int key,value结构
  /// </summary>
  public sealed partial class IntKeyValueVO : pb::IMessage {
    /// <summary>
    /// One parser instance is shared, and each parse builds a fresh message through the factory.
    /// </summary>
    private static readonly pb::MessageParser<IntKeyValueVO> _parser = new pb::MessageParser<IntKeyValueVO>(() => new IntKeyValueVO());

    /// <summary>Field number for the "Key" field.</summary>
    public const int KeyFieldNumber = 1;
    private int key_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<IntKeyValueVO> Parser { get { return _parser; } }

    /// <summary>
    /// 索引
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Key {
      get { return key_; }
      set {
        key_ = value;
      }
    }

    /// <summary>Field number for the "Value" field.</summary>
    public const int ValueFieldNumber = 2;
    private int value_;
    /// <summary>
    /// 数值
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Value {
      get { return value_; }
      set {
        value_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Key != 0) {
        // Tag 8 is (1 << 3) | 0, meaning field 1 with wire type varint. For a Key of 5 this writes
        // the bytes 08 05.
        output.WriteRawTag(8);
        output.WriteInt32(Key);
      }
      if (Value != 0) {
        // Tag 16 is (2 << 3) | 0, meaning field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteInt32(Value);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Key != 0) {
        // The size is one tag byte plus the varint length. A Key of 5 gives 1 + 1 = 2 and 300
        // gives 1 + 2 = 3. A negative Key is sign-extended to 10 bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Key);
      }
      if (Value != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Value);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Unknown tags are skipped so
      // that extra fields still parse. If a field appears more than once, the last value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Key = input.ReadInt32();
            break;
          }
          case 16: {
            Value = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
