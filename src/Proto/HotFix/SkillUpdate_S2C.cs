/*
 * A protobuf message with one repeated list of SkillInfoVO entries as field 1. Each skill goes out
 * as its own embedded message under tag 10 with a length prefix. One static codec holds that tag
 * for writing, sizing and reading alike.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 技能刷新
  /// </summary>
  public sealed partial class SkillUpdate_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillUpdate_S2C> _parser = new pb::MessageParser<SkillUpdate_S2C>(() => new SkillUpdate_S2C());

    /// <summary>Field number for the "SkillInfoData" field.</summary>
    public const int SkillInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, field 1 as length-delimited, and each entry is decoded with
    /// SkillInfoVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillInfoVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.SkillInfoVO.Parser);
    /// <summary>
    /// The list is readonly and reached only through the getter, so callers fill or clear it but
    /// cannot swap it out.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO>();
    /// <summary>
    /// 技能数据信息
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillUpdate_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, and the message is then zero bytes.
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each skill entry adds one tag byte, a length prefix and its own encoded size.
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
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
            // Appends in stream order, so repeated occurrences or merges build up more skills
            // rather than replacing earlier ones.
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
