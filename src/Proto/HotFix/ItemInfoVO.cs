/*
 * Carries an item's Sn, Num and Id as a protobuf message with three varint fields, numbered 1 to
 * 3. WriteTo and CalculateSize walk the fields in the same order with the same zero checks, so the
 * byte count matches what is written. MergeFrom reverses the encoding field by field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>物品信息
  /// </summary>
  public sealed class ItemInfoVO : pb::IMessage {
    private static readonly pb::MessageParser<ItemInfoVO> _parser = new pb::MessageParser<ItemInfoVO>(() => new ItemInfoVO());

    /// <summary>Field number for the "sn" field.</summary>
    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ItemInfoVO> Parser { get { return _parser; } }

    /// <summary>
    /// sn (int32)
    /// 配置 -物品配置ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    /// <summary>Field number for the "num" field.</summary>
    public const int NumFieldNumber = 2;
    private int num_;

    /// <summary>
    /// num (int32)
    /// 数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 3;
    /// <summary>
    /// Id is 64-bit and tagged 24 (3 &lt;&lt; 3 | 0), and it is read and written with the Int64
    /// calls rather than the Int32 ones.
    /// </summary>
    private long id_;

    /// <summary>
    /// id (int64)
    /// 唯一 - 物品id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
      if (Num != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Num);
      }
      if (Id != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Id);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: Sn = 1001, Num = 5, Id = 0 gives 1 + 2 for Sn (1001 needs two varint bytes), 1 +
      // 1 for Num and nothing for Id, so 5 bytes.
      int size = 0;
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Num != 0) {
        // A negative Num still counts ten varint bytes, because int32 values are sign-extended to
        // 64 bits on the wire.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. An unknown tag is skipped
      // and its data dropped, and a repeated tag overwrites the earlier value.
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
            Num = input.ReadInt32();
            break;
          }
          case 24: {
            Id = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
