/*
 * A protobuf reply with one int32, Status, as varint field 1 under tag 8. A Status of 0 is never
 * written, so such a reply is an empty message that reads back as 0.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 登录返回
  /// </summary>
  public sealed partial class ResPlayerLogin_S2C : pb::IMessage {
    private static readonly pb::MessageParser<ResPlayerLogin_S2C> _parser = new pb::MessageParser<ResPlayerLogin_S2C>(() => new ResPlayerLogin_S2C());

    /// <summary>Field number for the "Status" field.</summary>
    public const int StatusFieldNumber = 1;
    private int status_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ResPlayerLogin_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// 结果
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is (1 << 3) | 0. A Status of 1 is written as the bytes 08 01.
      if (Status != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Status != 0) {
        // A Status of 1 takes 2 bytes and 200 needs a two-byte varint, giving 3. A negative Status
        // is sign-extended and takes 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Unknown tags are skipped, and reading ends when ReadTag returns 0.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Status = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
