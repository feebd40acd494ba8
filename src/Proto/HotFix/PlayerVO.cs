/*
 * Models a player's id, name, level, gold and diamond counts as a protobuf message of five fields,
 * one of them a string. The integer fields go out as varints and the name as a UTF-8 string behind
 * a length prefix. Each field is omitted when it holds its default of 0 or an empty string. The
 * class is nested whole inside the login reply, whose writer frames it with the length
 * CalculateSize reports, so that method and WriteTo must agree byte for byte.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>玩家VO</summary>
  public sealed class PlayerVO : pb::IMessage {
    private static readonly pb::MessageParser<PlayerVO> _parser = new pb::MessageParser<PlayerVO>(() => new PlayerVO());

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private long id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerVO> Parser { get { return _parser; } }

    /// <summary>
    /// long id = 1;玩家Id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string rather than null, so the Length checks in WriteTo and
    /// CalculateSize never meet a null.
    /// </summary>
    private string name_ = "";

    /// <summary>
    /// string name = 2;玩家昵称
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
      get { return name_; }
      set {
        // Throws on null, which keeps that invariant; MergeFrom assigns the result of ReadString,
        // which is never null.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "lv" field.</summary>
    public const int LvFieldNumber = 3;
    private int lv_;

    /// <summary>
    /// int32 lv = 3;玩家等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    /// <summary>Field number for the "goldNum" field.</summary>
    public const int GoldNumFieldNumber = 4;
    private int goldNum_;

    /// <summary>
    /// int32 goldNum = 4;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GoldNum {
      get { return goldNum_; }
      set {
        goldNum_ = value;
      }
    }

    /// <summary>Field number for the "diamondNum" field.</summary>
    public const int DiamondNumFieldNumber = 5;
    private int diamondNum_;

    /// <summary>
    /// int32 diamondNum = 5;钻石
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DiamondNum {
      get { return diamondNum_; }
      set {
        diamondNum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Id);
      }
      // Tag 18 is field 2 with the length-delimited wire type (2 << 3 | 2). An empty Name is
      // written as nothing at all.
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Lv != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Lv);
      }
      if (GoldNum != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(GoldNum);
      }
      // Tag 40 is field 5 varint; a negative DiamondNum takes ten bytes after the tag.
      if (DiamondNum != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(DiamondNum);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so a Name of "Bob" adds 1
      // + 1 + 3 = 5. A name with non-ASCII characters takes more bytes than its Length.
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (GoldNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GoldNum);
      }
      if (DiamondNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DiamondNum);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields may arrive in any order. An unrecognised tag is skipped, and a repeated tag
      // overwrites the value read before it.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt64();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 24: {
            Lv = input.ReadInt32();
            break;
          }
          case 32: {
            GoldNum = input.ReadInt32();
            break;
          }
          case 40: {
            DiamondNum = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
