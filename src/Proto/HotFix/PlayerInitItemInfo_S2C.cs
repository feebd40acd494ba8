/*
 * A protobuf message with a single repeated list of ItemInfoVO entries as field 1. Each entry is
 * an embedded message written with tag 10 and its own length prefix, and writing, sizing and
 * reading all go through one static codec.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 道具数据
  /// </summary>
  public sealed partial class PlayerInitItemInfo_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitItemInfo_S2C> _parser = new pb::MessageParser<PlayerInitItemInfo_S2C>(() => new PlayerInitItemInfo_S2C());

    /// <summary>Field number for the "ItemInfoData" field.</summary>
    public const int ItemInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, field 1 as length-delimited. The codec uses ItemInfoVO.Parser
    /// to build each entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.ItemInfoVO> _repeated_itemInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.ItemInfoVO.Parser);
    /// <summary>
    /// The field is readonly with only a getter, so contents change in place and the list is never
    /// null.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.ItemInfoVO> itemInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.ItemInfoVO>();
    /// <summary>
    /// 所有道具信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.ItemInfoVO> ItemInfoData {
      get { return itemInfoData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitItemInfo_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so a message with no items encodes to zero bytes.
      itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The size counts a tag byte, a length prefix and the payload for every entry.
      size += itemInfoData_.CalculateSize(_repeated_itemInfoData_codec);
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
          case 10: {
            // Each occurrence appends, so merging into an instance that already holds items adds
            // to them.
            itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
