/*
 * A protobuf message with SelectHeroSN as int32 field 1 and a repeated list of HeroInfoVO as field
 * 2. SelectHeroSN is written under varint tag 8 only when it is non-zero. Each hero entry is
 * written as a length-delimited embedded message under tag 18. All three methods use one static
 * codec, so the list has the same tag everywhere.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
//  角色初始化
namespace Proto.HotFix {

  /// <summary>
  /// 角色数据
  /// </summary>
  public sealed partial class PlayerInitHeroInfo_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitHeroInfo_S2C> _parser = new pb::MessageParser<PlayerInitHeroInfo_S2C>(() => new PlayerInitHeroInfo_S2C());

    /// <summary>Field number for the "SelectHeroSN" field.</summary>
    public const int SelectHeroSNFieldNumber = 1;
    private int selectHeroSN_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitHeroInfo_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// 当前使用ｓｎ
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SelectHeroSN {
      get { return selectHeroSN_; }
      set {
        selectHeroSN_ = value;
      }
    }

    /// <summary>Field number for the "HeroInfoData" field.</summary>
    public const int HeroInfoDataFieldNumber = 2;
    /// <summary>
    /// Tag 18 is (2 &lt;&lt; 3) | 2, meaning field 2 with length-delimited encoding. Each entry
    /// carries its own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.HeroInfoVO> _repeated_heroInfoData_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.HeroInfoVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.HeroInfoVO> heroInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.HeroInfoVO>();
    /// <summary>
    /// 所有英雄信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.HeroInfoVO> HeroInfoData {
      get { return heroInfoData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A SelectHeroSN of 0 is not sent and reads back as 0, the same as a message that never set
      // it.
      if (SelectHeroSN != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SelectHeroSN);
      }
      // The list is written after field 1, keeping fields in number order, and an empty list adds
      // nothing.
      heroInfoData_.WriteTo(output, _repeated_heroInfoData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SelectHeroSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SelectHeroSN);
      }
      // For each hero the size adds one tag byte, a length prefix and that entry's encoded size.
      size += heroInfoData_.CalculateSize(_repeated_heroInfoData_codec);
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
            SelectHeroSN = input.ReadInt32();
            break;
          }
          case 18: {
            // Entries are appended, so heroes build up across repeated tag-18 entries or repeated
            // MergeFrom calls on one instance.
            heroInfoData_.AddEntriesFrom(input, _repeated_heroInfoData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
