/*
 * A protobuf message with no fields, so only the fact that it arrives carries meaning. It always
 * encodes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>
  /// 初始化完成
  /// </summary>
  public sealed partial class PlayerInitFinish : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitFinish> _parser = new pb::MessageParser<PlayerInitFinish>(() => new PlayerInitFinish());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitFinish> Parser { get { return _parser; } }

    /// <summary>
    /// There is nothing to write, and CalculateSize returns 0 to match.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Any content is unknown to this message and is skipped one field at a time until ReadTag
      // returns 0, so extra fields do not stop the parse.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

}

#endregion Designer generated code
