/*
 * A protobuf message that holds one repeated list of ItemInfoVO entries as field 1. Each entry
 * goes out as a length-delimited embedded message under tag 10. A single static codec holds that
 * tag, and writing, sizing and reading all use it, so the three stay consistent.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 道具刷新
  /// </summary>
  public sealed partial class ItemUpdate_S2C : pb::IMessage {
    private static readonly pb::MessageParser<ItemUpdate_S2C> _parser = new pb::MessageParser<ItemUpdate_S2C>(() => new ItemUpdate_S2C());

    /// <summary>Field number for the "ItemInfoData" field.</summary>
    public const int ItemInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, meaning field 1 with length-delimited encoding. The codec
    /// decodes each entry with ItemInfoVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.ItemInfoVO> _repeated_itemInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.ItemInfoVO.Parser);
    /// <summary>
    /// The list is readonly and reached only through the getter, so callers can change its contents
    /// but can never replace it.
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
    public static pb::MessageParser<ItemUpdate_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each entry is written with its own tag and length, and an empty list writes nothing.
      itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For each entry the size adds one tag byte, a length prefix and the entry's own encoded
      // size.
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
            // Entries are appended, so a second merge into the same instance adds to the list
            // rather than replacing it.
            itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
