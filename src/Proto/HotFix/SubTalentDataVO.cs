/*
 * Encodes a talent's NTalentSN and NStep as a two-field protobuf message, each an int32 varint,
 * used as a list element inside SkillInfoVO. WriteTo omits any field left at 0. CalculateSize
 * counts the same bytes so the enclosing list can write each element's length prefix, and
 * MergeFrom reads tags until the input ends.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  public sealed class SubTalentDataVO : pb::IMessage {
    private static readonly pb::MessageParser<SubTalentDataVO> _parser = new pb::MessageParser<SubTalentDataVO>(() => new SubTalentDataVO());

    /// <summary>Field number for the "nTalentSN" field.</summary>
    public const int NTalentSNFieldNumber = 1;
    private int nTalentSN_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SubTalentDataVO> Parser { get { return _parser; } }

    /// <summary>
    /// int32 nTalentSN=1;//A点或者B点
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NTalentSN {
      get { return nTalentSN_; }
      set {
        nTalentSN_ = value;
      }
    }

    /// <summary>Field number for the "nStep" field.</summary>
    public const int NStepFieldNumber = 2;
    private int nStep_;

    /// <summary>
    /// int32 nStep=2;//当前等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NStep {
      get { return nStep_; }
      set {
        nStep_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 varint and tag 16 is field 2; the write order follows the field numbers.
      if (NTalentSN != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NTalentSN);
      }
      if (NStep != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NStep);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: NTalentSN = 1, NStep = 200 gives 1 + 1 plus 1 + 2, so 5 bytes. A negative value
      // would take 10 bytes after its tag.
      if (NTalentSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NTalentSN);
      }
      if (NStep != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NStep);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // An unknown tag is skipped and its data dropped, and a field seen twice keeps the later
      // value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            NTalentSN = input.ReadInt32();
            break;
          }
          case 16: {
            NStep = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
