/*
 * Describes a single skill and a skill group as protobuf messages, both nested as list elements in
 * the player skill sync message. SkillInfoVO holds six scalar fields plus a list of nested
 * SubTalentDataVO entries. SkillGroupVO holds a packed list of integers. CalculateSize mirrors
 * WriteTo field for field, because an enclosing writer uses it as each element's length prefix,
 * and MergeFrom appends list entries rather than replacing them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>技能list协议
  /// </summary>
  public sealed class SkillInfoVO : pb::IMessage {
    /// <summary>
    /// Shared parser; its factory gives each parse an empty instance with an empty TalentData list.
    /// </summary>
    private static readonly pb::MessageParser<SkillInfoVO> _parser = new pb::MessageParser<SkillInfoVO>(() => new SkillInfoVO());

    /// <summary>Field number for the "sn" field.</summary>
    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillInfoVO> Parser { get { return _parser; } }

    /// <summary>
    /// sn (int32)
    ///技能配置id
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
    ///技能等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    /// <summary>Field number for the "num" field.</summary>
    public const int NumFieldNumber = 3;
    private int num_;

    /// <summary>
    /// num (int32)
    ///个数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    /// <summary>Field number for the "breakLv" field.</summary>
    public const int BreakLvFieldNumber = 4;
    private int breakLv_;

    /// <summary>
    /// breakLv (int32)
    ///突破等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BreakLv {
      get { return breakLv_; }
      set {
        breakLv_ = value;
      }
    }

    /// <summary>Field number for the "soltNum" field.</summary>
    public const int SoltNumFieldNumber = 5;
    /// <summary>
    /// Like the other int32 fields, SoltNum takes ten bytes on the wire when negative.
    /// </summary>
    private int soltNum_;

    /// <summary>
    /// soltNum (int32)
    ///装备个数（槽位）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SoltNum {
      get { return soltNum_; }
      set {
        soltNum_ = value;
      }
    }

    /// <summary>Field number for the "new" field.</summary>
    public const int NewFieldNumber = 6;
    /// <summary>
    /// The bool is written only when true, so false and absent read back the same.
    /// </summary>
    private bool new_;

    /// <summary>
    /// new (bool)
    ///是否未激活
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool New {
      get { return new_; }
      set {
        new_ = value;
      }
    }

    /// <summary>Field number for the "talentData" field.</summary>
    public const int TalentDataFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7 length-delimited (7 &lt;&lt; 3 | 2); each talent entry is framed by its
    /// own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SubTalentDataVO> _repeated_talentData_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.HotFix.SubTalentDataVO.Parser);
    /// <summary>
    /// Readonly and never null; callers add to it or clear it in place.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO> talentData_ = new pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO> TalentData {
      get { return talentData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
      if (Num != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Num);
      }
      if (BreakLv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(BreakLv);
      }
      if (SoltNum != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(SoltNum);
      }
      // Tag 48 is field 6 varint; a true bool is encoded as the single byte 1.
      if (New != false) {
        output.WriteRawTag(48);
        output.WriteBool(New);
      }
      // Talent entries follow the scalars to keep field-number order, and an empty list adds no
      // bytes.
      talentData_.WriteTo(output, _repeated_talentData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: Sn = 2001, Lv = 3 and the rest left at default gives 1 + 2 plus 1 + 1, so 5
      // bytes.
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (BreakLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BreakLv);
      }
      if (SoltNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SoltNum);
      }
      if (New != false) {
        // One tag byte plus one value byte, which is the fixed encoded size of true.
        size += 1 + 1;
      }
      size += talentData_.CalculateSize(_repeated_talentData_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input. Unknown tags are skipped, and a
      // repeated scalar tag keeps the last value.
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
          case 24: {
            Num = input.ReadInt32();
            break;
          }
          case 32: {
            BreakLv = input.ReadInt32();
            break;
          }
          case 40: {
            SoltNum = input.ReadInt32();
            break;
          }
          case 48: {
            New = input.ReadBool();
            break;
          }
          case 58: {
            // Each tag 58 carries one SubTalentDataVO, which is parsed into a new instance and
            // appended to talentData_.
            talentData_.AddEntriesFrom(input, _repeated_talentData_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>技能组list协议
  /// </summary>
  public sealed class SkillGroupVO : pb::IMessage {
    private static readonly pb::MessageParser<SkillGroupVO> _parser = new pb::MessageParser<SkillGroupVO>(() => new SkillGroupVO());

    /// <summary>Field number for the "skillId" field.</summary>
    public const int SkillIdFieldNumber = 1;
    /// <summary>
    /// Tag 10 makes the list packed on write: one tag and one length around all the varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_skillId_codec
        = pb::FieldCodec.ForInt32(10);
    /// <summary>
    /// Readonly and never null; a group with no ids encodes to zero bytes.
    /// </summary>
    private readonly pbc::RepeatedField<int> skillId_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillGroupVO> Parser { get { return _parser; } }

    /// <summary>
    ///技能唯一Id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SkillId {
      get { return skillId_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: a SkillId of [1, 2] writes 0A 02 01 02, which is the 4 bytes CalculateSize
      // returns.
      skillId_.WriteTo(output, _repeated_skillId_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Includes the tag and length prefix; an empty list counts 0.
      size += skillId_.CalculateSize(_repeated_skillId_codec);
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
          // Accepts both the packed form (tag 10) and the plain varint form (tag 8) of field 1;
          // AddEntriesFrom appends either way.
          case 10:
          case 8: {
            skillId_.AddEntriesFrom(input, _repeated_skillId_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
