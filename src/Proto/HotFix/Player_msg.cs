/*
 * Defines the request and reply messages for player login and logout, and the skill data sync sent
 * from the server. The login reply nests a PlayerVO. The skill sync carries a packed list of
 * integers, two lists of nested SkillInfoVO and SkillGroupVO messages, and a selected group
 * number. Each class pairs WriteTo with a CalculateSize that counts the same bytes. MergeFrom
 * rebuilds fields from tags, appending to lists and merging nested messages instead of replacing
 * them, while the logout messages hold no fields and encode to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto.HotFix {

  /// <summary>玩家登陆
  /// </summary>
  public sealed class PlayerLogin_C2S : pb::IMessage {
    private static readonly pb::MessageParser<PlayerLogin_C2S> _parser = new pb::MessageParser<PlayerLogin_C2S>(() => new PlayerLogin_C2S());

    /// <summary>Field number for the "openId" field.</summary>
    public const int OpenIdFieldNumber = 1;
    private long openId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerLogin_C2S> Parser { get { return _parser; } }

    /// <summary>
    /// long openId = 1;玩家账号ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OpenId {
      get { return openId_; }
      set {
        openId_ = value;
      }
    }

    /// <summary>Field number for the "pid" field.</summary>
    public const int PidFieldNumber = 2;
    private long pid_;

    /// <summary>
    /// long pid = 2;渠道标签号
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Pid {
      get { return pid_; }
      set {
        pid_ = value;
      }
    }

    /// <summary>Field number for the "serverId" field.</summary>
    public const int ServerIdFieldNumber = 3;
    private int serverId_;

    /// <summary>
    /// int32 serverId = 3;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ServerId {
      get { return serverId_; }
      set {
        serverId_ = value;
      }
    }

    /// <summary>Field number for the "md5Str" field.</summary>
    public const int Md5StrFieldNumber = 4;
    /// <summary>
    /// Md5Str starts empty and its setter throws on null, so WriteTo can test its Length without a
    /// null check.
    /// </summary>
    private string md5Str_ = "";

    /// <summary>
    /// string md5Str = 4;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Md5Str {
      get { return md5Str_; }
      set {
        md5Str_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go on the wire in field-number order. Tags 8, 16 and 24 are varints, and 34 is
      // field 4 length-delimited (4 << 3 | 2).
      if (OpenId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(OpenId);
      }
      if (Pid != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Pid);
      }
      if (ServerId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ServerId);
      }
      if (Md5Str.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Md5Str);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Both ids are 64-bit: a positive value up to 127 costs 1 + 1 bytes, while a negative one
      // costs 1 + 10.
      if (OpenId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenId);
      }
      if (Pid != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Pid);
      }
      if (ServerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerId);
      }
      if (Md5Str.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Md5Str);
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
          case 8: {
            OpenId = input.ReadInt64();
            break;
          }
          case 16: {
            Pid = input.ReadInt64();
            break;
          }
          case 24: {
            ServerId = input.ReadInt32();
            break;
          }
          case 34: {
            Md5Str = input.ReadString();
            break;
          }
        }
      }
    }

  }

  public sealed class PlayerLogin_S2C : pb::IMessage {
    /// <summary>
    /// The factory creates a fresh instance per parse, so Player stays null until tag 10 is read.
    /// </summary>
    private static readonly pb::MessageParser<PlayerLogin_S2C> _parser = new pb::MessageParser<PlayerLogin_S2C>(() => new PlayerLogin_S2C());

    /// <summary>Field number for the "player" field.</summary>
    public const int PlayerFieldNumber = 1;
    /// <summary>
    /// Null means the player field is absent. Unlike the scalar fields, presence is tracked here,
    /// so an all-default PlayerVO is still written.
    /// </summary>
    private global::Proto.HotFix.PlayerVO player_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerLogin_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// Player player = 1;
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.PlayerVO Player {
      get { return player_; }
      set {
        player_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1 length-delimited. WriteMessage writes the nested size from
      // PlayerVO.CalculateSize before its bytes, so an all-default player still costs 2 bytes: the
      // tag and a zero length.
      if (player_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Player);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (player_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Player);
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
            // If the field occurs more than once, or MergeFrom runs on an object that already has
            // a player, the new fields are merged into the existing instance instead of replacing
            // it.
            if (player_ == null) {
              player_ = new global::Proto.HotFix.PlayerVO();
            }
            input.ReadMessage(player_);
            break;
          }
        }
      }
    }

  }

  /// <summary>玩家注销
  /// </summary>
  public sealed class PlayerLogout_C2S : pb::IMessage {
    /// <summary>
    /// No fields: WriteTo emits nothing, CalculateSize returns 0, and MergeFrom consumes and drops
    /// every tag it finds. Any input made of well-formed fields therefore parses to the same empty
    /// message.
    /// </summary>
    private static readonly pb::MessageParser<PlayerLogout_C2S> _parser = new pb::MessageParser<PlayerLogout_C2S>(() => new PlayerLogout_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerLogout_C2S> Parser { get { return _parser; } }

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
      while ((tag = input.ReadTag()) != 0) {
        input.SkipLastField();
      }
    }

  }

  public sealed class PlayerLogout_S2C : pb::IMessage {
    /// <summary>
    /// Same empty shape as the logout request; the two differ only by type.
    /// </summary>
    private static readonly pb::MessageParser<PlayerLogout_S2C> _parser = new pb::MessageParser<PlayerLogout_S2C>(() => new PlayerLogout_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerLogout_S2C> Parser { get { return _parser; } }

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
      // Every tag is skipped, so unexpected fields never cause a failure here, though their data
      // is lost.
      while ((tag = input.ReadTag()) != 0) {
        input.SkipLastField();
      }
    }

  }

  /// <summary>
  /// 所有数据同步
  /// </summary>
  public sealed class PlayerInitSkillInfo_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitSkillInfo_S2C> _parser = new pb::MessageParser<PlayerInitSkillInfo_S2C>(() => new PlayerInitSkillInfo_S2C());

    /// <summary>Field number for the "unLockSkillSN" field.</summary>
    public const int UnLockSkillSNFieldNumber = 1;
    /// <summary>
    /// The codec's tag 10 is field 1 length-delimited, so the integers are written packed: one tag,
    /// one length, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_unLockSkillSN_codec
        = pb::FieldCodec.ForInt32(10);
    /// <summary>
    /// The list is readonly and exposed without a setter, so callers fill or clear it in place; it
    /// is never null.
    /// </summary>
    private readonly pbc::RepeatedField<int> unLockSkillSN_ = new pbc::RepeatedField<int>();

    /// <summary>Field number for the "skillInfoData" field.</summary>
    public const int SkillInfoDataFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 length-delimited. Each SkillInfoVO element is written behind its own tag
    /// and length, and read back with SkillInfoVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillInfoVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.SkillInfoVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO>();

    /// <summary>Field number for the "group" field.</summary>
    public const int GroupFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 length-delimited, used the same way for each SkillGroupVO element.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillGroupVO> _repeated_group_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.HotFix.SkillGroupVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO> group_ = new pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitSkillInfo_S2C> Parser { get { return _parser; } }

    /// <summary>
    /// 技能
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> UnLockSkillSN {
      get { return unLockSkillSN_; }
    }

    /// <summary>
    ///已开启直接显示出来的技能
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    /// <summary>
    ///技能组
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO> Group {
      get { return group_; }
    }

    /// <summary>Field number for the "currGroup" field.</summary>
    public const int CurrGroupFieldNumber = 4;
    private int currGroup_;

    /// <summary>
    ///当前选中技能组
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrGroup {
      get { return currGroup_; }
      set {
        currGroup_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing. Example: an UnLockSkillSN of [3, 300] is written as tag 10,
      // length 3, then 03 AC 02, five bytes in all.
      unLockSkillSN_.WriteTo(output, _repeated_unLockSkillSN_codec);
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
      group_.WriteTo(output, _repeated_group_codec);
      // Tag 32 is field 4 varint. A CurrGroup of 0 is not written, so a reader cannot tell it
      // apart from an unset value.
      if (CurrGroup != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(CurrGroup);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each list reports its full encoded size, tags and length prefixes included, so the total
      // still matches WriteTo.
      size += unLockSkillSN_.CalculateSize(_repeated_unLockSkillSN_codec);
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
      size += group_.CalculateSize(_repeated_group_codec);
      if (CurrGroup != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrGroup);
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
          // Both tags select field 1. Tag 10 is the packed form this class writes, tag 8 is the
          // unpacked varint form, and AddEntriesFrom accepts either.
          case 10:
          case 8: {
            // Entries are appended, so merging into an instance whose lists already hold items
            // adds to them rather than replacing them.
            unLockSkillSN_.AddEntriesFrom(input, _repeated_unLockSkillSN_codec);
            break;
          }
          case 18: {
            // Each occurrence of tag 18 carries one SkillInfoVO, which is parsed into a new
            // instance and appended.
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
          case 26: {
            group_.AddEntriesFrom(input, _repeated_group_codec);
            break;
          }
          case 32: {
            CurrGroup = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
