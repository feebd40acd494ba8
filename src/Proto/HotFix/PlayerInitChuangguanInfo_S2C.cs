/*
 * A protobuf message with four int32 fields, MainLv, Lv, MaxMainLv and MaxLv as fields 1 to 4,
 * plus a repeated int32 ReceiveRewardData as field 5. The four int32 fields use varint tags 8, 16,
 * 24 and 32 and are left out when zero. The list is written packed under tag 42, and MergeFrom
 * also accepts the unpacked tag 40, so both encodings fill the same list. WriteTo emits fields in
 * number order, and CalculateSize sums exactly the pieces that WriteTo emits.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 闯关数据
  /// </summary>
  public sealed partial class PlayerInitChuangguanInfo_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitChuangguanInfo_S2C> _parser = new pb::MessageParser<PlayerInitChuangguanInfo_S2C>(() => new PlayerInitChuangguanInfo_S2C());

    /// <summary>Field number for the "MainLv" field.</summary>
    public const int MainLvFieldNumber = 1;
    private int mainLv_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitChuangguanInfo_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// 当前主线关卡
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainLv {
      get { return mainLv_; }
      set {
        mainLv_ = value;
      }
    }

    /// <summary>Field number for the "Lv" field.</summary>
    public const int LvFieldNumber = 2;
    private int lv_;
    /// <summary>
    /// 当前关卡
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    /// <summary>Field number for the "MaxMainLv" field.</summary>
    public const int MaxMainLvFieldNumber = 3;
    private int maxMainLv_;
    /// <summary>
    /// 最大主线关卡
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxMainLv {
      get { return maxMainLv_; }
      set {
        maxMainLv_ = value;
      }
    }

    /// <summary>Field number for the "MaxLv" field.</summary>
    public const int MaxLvFieldNumber = 4;
    private int maxLv_;
    /// <summary>
    /// 角色最大关卡
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxLv {
      get { return maxLv_; }
      set {
        maxLv_ = value;
      }
    }

    /// <summary>Field number for the "ReceiveRewardData" field.</summary>
    public const int ReceiveRewardDataFieldNumber = 5;
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2, so the codec is packed: one tag, one length prefix, then every
    /// value as a varint.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_receiveRewardData_codec
        = pb::FieldCodec.ForInt32(42);
    /// <summary>
    /// Readonly and reached only through the getter, so the list is filled in place, and zeros
    /// inside it are kept.
    /// </summary>
    private readonly pbc::RepeatedField<int> receiveRewardData_ = new pbc::RepeatedField<int>();
    /// <summary>
    /// 关卡的奖励领取状态
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> ReceiveRewardData {
      get { return receiveRewardData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MainLv != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MainLv);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
      if (MaxMainLv != 0) {
        // Tag 24 is (3 << 3) | 0 for field 3, and tag 32 below is (4 << 3) | 0 for field 4.
        output.WriteRawTag(24);
        output.WriteInt32(MaxMainLv);
      }
      if (MaxLv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxLv);
      }
      // For the values 1, 0, 1 this writes 2A 03 01 00 01: one tag, a length of 3, then three
      // one-byte varints. An empty list writes nothing.
      receiveRewardData_.WriteTo(output, _repeated_receiveRewardData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MainLv != 0) {
        // Each field that is sent costs one tag byte plus its varint, so a MainLv of 12 adds 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainLv);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (MaxMainLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxMainLv);
      }
      if (MaxLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxLv);
      }
      // This adds the tag, the length prefix and the payload for a list that has entries, and 0
      // for an empty one. For example, 1, 0, 1 gives 1 + 1 + 3 = 5.
      size += receiveRewardData_.CalculateSize(_repeated_receiveRewardData_codec);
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
            MainLv = input.ReadInt32();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
          case 24: {
            MaxMainLv = input.ReadInt32();
            break;
          }
          case 32: {
            MaxLv = input.ReadInt32();
            break;
          }
          // Tag 40 is (5 << 3) | 0, a single unpacked value. AddEntriesFrom reads both forms and
          // appends in stream order.
          case 42:
          case 40: {
            receiveRewardData_.AddEntriesFrom(input, _repeated_receiveRewardData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
