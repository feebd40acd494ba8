/*
 * A protobuf request with one string, OpenId, as field 1 under length-delimited tag 10. The string
 * starts empty and is written only when it is non-empty, so an empty OpenId gives a zero-byte
 * message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// //登录//--------------------
  ///玩家登录
  /// </summary>
  public sealed partial class ReqPlayerLogin_C2S : pb::IMessage {
    private static readonly pb::MessageParser<ReqPlayerLogin_C2S> _parser = new pb::MessageParser<ReqPlayerLogin_C2S>(() => new ReqPlayerLogin_C2S());

    /// <summary>Field number for the "OpenId" field.</summary>
    public const int OpenIdFieldNumber = 1;
    private string openId_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ReqPlayerLogin_C2S> Parser { get { return _parser; } }

    /// <summary>
    /// 玩家唯一ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OpenId {
      get { return openId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so OpenId always holds a string for
        // the Length checks below.
        openId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is (1 << 3) | 2: field 1, with its UTF-8 byte length written before the bytes.
      if (OpenId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(OpenId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (OpenId.Length != 0) {
        // One tag byte, plus the length prefix, plus the UTF-8 bytes: "abc" gives 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OpenId);
      }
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
            // A repeated tag 10 overwrites the earlier value, so the last one wins.
            OpenId = input.ReadString();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
