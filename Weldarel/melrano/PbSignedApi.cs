/*
 * Plain data contracts that protobuf-net serializes to and from the Protocol Buffers wire format.
 * They cover chat messages, generic number and string vectors, a slot, battle rankings and kingdom
 * rankings, and they hold no logic beyond storage. The serializer reads the ProtoMember attributes
 * to map each property to a field number and wire encoding. Containers such as ListTopBattle,
 * Kingdom and ListKingdomMember nest the row types TopBattle and KingdomMember as length-delimited
 * sub-messages. Each type keeps unknown fields in its own extension object, so data with fields
 * these classes don't declare survives a read and re-write.
 */
namespace melrano
{
  /// <summary>
  /// The contract name is the message name protobuf-net uses for this type, and Serializable also
  /// lets .NET binary serialization handle it. Field numbers, not property names, identify values
  /// on the wire, so renumbering a member breaks exchange with any peer that uses the old numbers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatMsg")]
  public class ChatMsg : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unset scalars start at zero, and a field missing from the input leaves that zero in place.
    /// </summary>
    private long _reqTime;
    private int _userId;
    /// <summary>
    /// The empty-string initializers mean a message without screenName or message reads back as ""
    /// rather than null.
    /// </summary>
    private string _screenName = "";
    private string _message = "";
    private int _type;
    /// <summary>
    /// Holds the lazily created store for fields that arrive with numbers no ProtoMember declares,
    /// so they are written out again on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Because the value equals its DefaultValue, a reqTime of 0 is not written at all.
    /// TwosComplement writes a plain varint, so positive values stay short but any negative one
    /// costs ten bytes.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reqTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long reqTime
    {
      get { return _reqTime; }
      set { _reqTime = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    /// <summary>
    /// Field 3 with a length-delimited string gives the key byte (3 &lt;&lt; 3) | 2 = 26, followed
    /// by the UTF-8 length and bytes. An empty screenName matches the default and is skipped.
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"screenName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string screenName
    {
      get { return _screenName; }
      set { _screenName = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }

    /// <summary>
    /// The wire format puts no range on type, and the meaning of each value is not set here.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    #region IExtensible Members

    /// <summary>
    /// Explicit implementation of IExtensible: protobuf-net calls this with createIfMissing true
    /// when it meets an unknown field and false when it only needs to check for stored extras.
    /// Extensible.GetExtensionObject fills the ref field on first need.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Wraps two independent repeated fields, so one message can carry any number of 64-bit integers
  /// and strings. The two lists need not have the same length.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CommonVector")]
  public class CommonVector : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The lists are readonly and exposed by getters alone, so deserialization appends into the
    /// existing instance instead of replacing it. Deserializing into an object that already holds
    /// items adds to them.
    /// </summary>
    private readonly System.Collections.Generic.List<long> _aLong = new System.Collections.Generic.List<long>();
    private readonly System.Collections.Generic.List<string> _aString = new System.Collections.Generic.List<string>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aLong", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<long> aLong
    {
      get { return _aLong; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"aString", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<string> aString
    {
      get { return _aString; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Groups one optional hero with repeated nested messages. Each entry of skill, item and gem is
  /// written as its own length-delimited field 2, 3 or 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbSlot")]
  public class PbSlot : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No initializer: hero stays null until set or until field 1 arrives, so readers must check
    /// for null.
    /// </summary>
    private PbHero _hero;
    private readonly System.Collections.Generic.List<PbKungfu> _skill = new System.Collections.Generic.List<PbKungfu>();
    private readonly System.Collections.Generic.List<PbItem> _item = new System.Collections.Generic.List<PbItem>();
    private readonly System.Collections.Generic.List<PbGem> _gem = new System.Collections.Generic.List<PbGem>();
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// A null hero is omitted on write. An absent field 1 leaves the property at this null default.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PbHero hero
    {
      get { return _hero; }
      set { _hero = value; }
    }

    /// <summary>
    /// Entries keep their list order on the wire and are read back in that order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<PbKungfu> skill
    {
      get { return _skill; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<PbItem> item
    {
      get { return _item; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<PbGem> gem
    {
      get { return _gem; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion

  }

  /// <summary>
  /// Carries two separate TopBattle lists under fields 1 and 2. A receiver tells them apart only by
  /// field number, and nothing here ties their contents or sizes together.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListTopBattle")]
  public class ListTopBattle : global::ProtoBuf.IExtensible
  {
    private readonly System.Collections.Generic.List<TopBattle> _aTop10 = new System.Collections.Generic.List<TopBattle>();
    private readonly System.Collections.Generic.List<TopBattle> _aTop = new System.Collections.Generic.List<TopBattle>();
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The type places no cap on the number of rows in aTop10; any count is written and read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aTop10", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<TopBattle> aTop10
    {
      get { return _aTop10; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"aTop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<TopBattle> aTop
    {
      get { return _aTop; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// One ranking row. Each int is a varint and is omitted when zero, so a row with only userId set
  /// encodes as key byte 8 followed by the userId varint.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TopBattle")]
  public class TopBattle : global::ProtoBuf.IExtensible
  {
    private int _userId;
    private string _screenname = "";
    private int _rank;
    private int _level;
    private int _trophy;
    private int _stealTrophy;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// A userId of 0 matches the default and is not written, so on read it cannot be told apart
    /// from a missing userId.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"screenname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string screenname
    {
      get { return _screenname; }
      set { _screenname = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int trophy
    {
      get { return _trophy; }
      set { _trophy = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"stealTrophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stealTrophy
    {
      get { return _stealTrophy; }
      set { _stealTrophy = value; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Holds two repeated int fields and a repeated nested message. Protocol Buffers has no
  /// list-of-lists, so each inner group of members is wrapped in a ListKingdomMember.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Kingdom")]
  public class Kingdom : global::ProtoBuf.IExtensible
  {
    private readonly System.Collections.Generic.List<int> _point = new System.Collections.Generic.List<int>();
    private readonly System.Collections.Generic.List<int> _rank = new System.Collections.Generic.List<int>();
    /// <summary>
    /// Each element is one length-delimited ListKingdomMember. An empty element still takes a slot
    /// and reads back as an empty aMember list, which keeps the position of each group.
    /// </summary>
    private readonly System.Collections.Generic.List<ListKingdomMember> _member = new System.Collections.Generic.List<ListKingdomMember>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<int> point
    {
      get { return _point; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<int> rank
    {
      get { return _rank; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<ListKingdomMember> member
    {
      get { return _member; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Exists only to let a single repeated field sit inside another repeated field in Kingdom.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListKingdomMember")]
  public class ListKingdomMember : global::ProtoBuf.IExtensible
  {
    private readonly System.Collections.Generic.List<KingdomMember> _aMember = new System.Collections.Generic.List<KingdomMember>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<KingdomMember> aMember
    {
      get { return _aMember; }
    }
    #region IExtensible Members

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Member row with ten optional fields. Numbers 1 to 15 each take a one-byte key, so field 10 as
  /// a varint uses key (10 &lt;&lt; 3) | 0 = 80.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"KingdomMember")]
  public class KingdomMember : global::ProtoBuf.IExtensible
  {
    private int _userId;
    private string _username = "";
    private string _screenname = "";
    private int _rankTrophy;
    private int _heroId;
    private int _point;
    private int _stealPoint;
    private int _rankGame;
    private int _level;
    private string _kingdom = "";
    private global::ProtoBuf.IExtension extensionObject;
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }

    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"screenname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string screenname
    {
      get { return _screenname; }
      set { _screenname = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rankTrophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankTrophy
    {
      get { return _rankTrophy; }
      set { _rankTrophy = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroId
    {
      get { return _heroId; }
      set { _heroId = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int point
    {
      get { return _point; }
      set { _point = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stealPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stealPoint
    {
      get { return _stealPoint; }
      set { _stealPoint = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rankGame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankGame
    {
      get { return _rankGame; }
      set { _rankGame = value; }
    }

    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// kingdom is a free string with "" as its default. An empty value is skipped on write and
    /// reads back as "".
    /// </summary>
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }
    #region IExtensible Members

    /// <summary>
    /// Same extension hook as the other contracts, giving KingdomMember rows their own store for
    /// unrecognized fields.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
}
