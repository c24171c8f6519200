/*
 * Message contracts that protobuf-net reads and writes for the game's binary traffic: account,
 * heroes with their items, gems and kungfu, battles, clans, towers, logs and messages. RequestData
 * wraps a session with outgoing Action envelopes, and ResponseData carries a list of Action
 * envelopes back. Each Action pairs an action id with raw bytes. LoginScene's handler, given an
 * action id and bytes, decodes the game-server login answer as Login and copies Login.user into
 * UserModel. Each class only holds fields, tag numbers and a store for fields it does not declare.
 */
namespace melrano
{
	/// <summary>
	/// Envelope of one action. The id says what the bytes mean, and the bytes stay opaque here, so
	/// a handler must decode them as the type that goes with the id. With actionId 100 and no data,
	/// the wire form is the key byte 08 and then 64; data is left out because null is its default.
	/// The Name values only label types and members in a schema, because the wire carries tag
	/// numbers. A property can therefore be renamed freely, but changing a ProtoMember number
	/// breaks old data.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Action")]
	public class Action : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The backing fields start at the contract defaults of 0 and null, so a freshly built
		/// Action serializes to zero bytes until a property is set.
		/// </summary>
		private int _actionId;
		private byte[] _data;
		/// <summary>
		/// Holds fields read from the wire whose tag numbers this class does not declare, so they
		/// survive a read-then-write round trip. It stays null until protobuf-net asks for it with
		/// createIfMissing set.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// DefaultValue tells protobuf-net which value counts as unset. An actionId of 0 is not
		/// written, and a missing field reads back as 0, so 0 cannot be told apart from absent.
		/// TwosComplement writes a plain varint, so a negative id costs ten bytes.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int actionId { get { return _actionId; } set { _actionId = value; } }
		/// <summary>
		/// DataFormat.Default on a byte array writes a length prefix and then the bytes. The setter
		/// keeps the caller's array reference, so changing that array after assignment changes what
		/// is later written.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] data { get { return _data; } set { _data = value; } }
		#region IExtensible Members
		/// <summary>
		/// Explicit interface member through which protobuf-net reaches the unknown-field store.
		/// With createIfMissing false it returns the current store, which is null if nothing was
		/// kept. With true it allocates one through the ref argument, so extensionObject is set
		/// from then on.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One activity entry, which ListActivity.aLog carries in wire order. The strings start as ""
	/// rather than null, so reading oppName or clanName needs no null check unless null is
	/// assigned. An entry whose scalars are all zero or false and whose strings are empty writes
	/// only its hero values.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ActivityLog")]
	public class ActivityLog : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _oppId;
		/// <summary>
		/// oppName and clanName default to "", and DefaultValue("") keeps an empty string off the
		/// wire, so an empty name and an absent name read back the same.
		/// </summary>
		private string _oppName = "";
		private string _clanName = "";
		/// <summary>
		/// Repeated int under tag 5, not packed, so each value carries its own key byte: hero [3,
		/// 7] is written as 28 03 28 07.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _hero = new System.Collections.Generic.List<int>();
		private int _trophy;
		private int _silver;
		private int _hornor;
		private int _revenge;
		private int _type;
		/// <summary>
		/// Kept as a 64-bit long; this class only carries the number, and its unit is whatever the
		/// writer used.
		/// </summary>
		private long _time;
		/// <summary>
		/// Bools go out as a varint 0 or 1: replay true under tag 12 is the two bytes 60 01, and
		/// false is not written at all.
		/// </summary>
		private bool _replay;
		private int _aevent;
		private bool _isWin;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"oppId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int oppId { get { return _oppId; } set { _oppId = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"oppName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string oppName { get { return _oppName; } set { _oppName = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"clanName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string clanName { get { return _clanName; } set { _clanName = value; } }
		/// <summary>
		/// There is no DefaultValue here because a list has no scalar default, and protobuf-net
		/// writes nothing for an empty list. The property has no setter because the reader adds
		/// into the list that _hero already holds, so hero is never null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> hero { get { return _hero; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int trophy { get { return _trophy; } set { _trophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hornor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hornor { get { return _hornor; } set { _hornor = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"revenge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int revenge { get { return _revenge; } set { _revenge = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type { get { return _type; } set { _type = value; } }
		/// <summary>
		/// time uses TwosComplement like the ints, so a small positive long costs as few bytes as
		/// an int of the same value.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time { get { return _time; } set { _time = value; } }
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"replay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool replay { get { return _replay; } set { _replay = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"aevent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int aevent { get { return _aevent; } set { _aevent = value; } }
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"isWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isWin { get { return _isWin; } set { _isWin = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One entry of BattleResult.attack, kept in wire order: a team and position, an action id,
	/// anger, and two lists of effect ids. removeEffect and beEffect are separate repeated fields,
	/// so one entry can carry both, and either may be empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Attack")]
	public class Attack : global::ProtoBuf.IExtensible
	{
		private int _team;
		private int _pos;
		private int _actionId;
		private int _anger;
		/// <summary>
		/// Both effect lists are readonly and filled in place by the reader, so code can iterate
		/// them without a null check.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _removeEffect = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _beEffect = new System.Collections.Generic.List<int>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int team { get { return _team; } set { _team = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pos { get { return _pos; } set { _pos = value; } }
		/// <summary>
		/// This actionId is a field of Attack alone, tag 3 here against tag 1 in Action; nothing in
		/// these contracts links the two.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"actionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int actionId { get { return _actionId; } set { _actionId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"anger", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int anger { get { return _anger; } set { _anger = value; } }
		/// <summary>
		/// removeEffect is under tag 5 and beEffect under tag 6; their values never mix on the
		/// wire, even when both hold the same id.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"removeEffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> removeEffect { get { return _removeEffect; } }
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"beEffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> beEffect { get { return _beEffect; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Result of one battle: the two teams with parallel point and value lists, the ordered attack
	/// entries, star, exp, silver, two heroSpp numbers and an attackerId. The contract does not tie
	/// the lengths of team1, team1Point and team1Value together. A reader that pairs team1[i] with
	/// team1Point[i] must therefore check every count first, and the same holds for team2.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BattleResult")]
	public class BattleResult : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Team lists keep wire order, which is the only link between an entry and the entries at
		/// the same index of its point and value lists.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _team1 = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _team2 = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _team1Point = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _team2Point = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Nested Attack messages under tag 5, each written with its own length prefix. List order
		/// is wire order, so entries come back in the order they were added.
		/// </summary>
		private readonly System.Collections.Generic.List<Attack> _attack = new System.Collections.Generic.List<Attack>();
		private int _star;
		private int _exp;
		private int _silver;
		private int _heroSppTeam1;
		private int _heroSppTeam2;
		/// <summary>
		/// team1Value and team2Value use tags 11 and 12, separate from the point lists under tags 3
		/// and 4, so a reader may receive points without values or the other way round.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _team1Value = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _team2Value = new System.Collections.Generic.List<int>();
		private int _attackerId;
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"team1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team1 { get { return _team1; } }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"team2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team2 { get { return _team2; } }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"team1Point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team1Point { get { return _team1Point; } }
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"team2Point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team2Point { get { return _team2Point; } }
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Attack> attack { get { return _attack; } }
		/// <summary>
		/// IsRequired true makes protobuf-net always write star, even at 0. Star 0 still costs the
		/// two bytes 30 00, unlike the optional fields around it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star { get { return _star; } set { _star = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exp { get { return _exp; } set { _exp = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"heroSppTeam1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroSppTeam1 { get { return _heroSppTeam1; } set { _heroSppTeam1 = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"heroSppTeam2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroSppTeam2 { get { return _heroSppTeam2; } set { _heroSppTeam2 = value; } }
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"team1Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team1Value { get { return _team1Value; } }
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"team2Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> team2Value { get { return _team2Value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"attackerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attackerId { get { return _attackerId; } set { _attackerId = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Wrapper that lets a list of ChatMsg travel as one message, since a protobuf body is always a
	/// message and never a bare repeated field. Each entry goes under tag 1 with its own length
	/// prefix; an empty history encodes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChatHistory")]
	public class ChatHistory : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<ChatMsg> _aChat = new System.Collections.Generic.List<ChatMsg>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aChat", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ChatMsg> aChat { get { return _aChat; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One clan: id, name, owner and ownerName, member count and limit, trophy, join rule and
	/// trophy, member rows, status text and a log of strings. Nothing in the contract makes
	/// numberMember equal member.Count, so code that shows both should pick the one it means. A
	/// ClanInfor read alone may have an empty member list while numberMember is above zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClanInfor")]
	public class ClanInfor : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _name = "";
		private string _owner = "";
		private string _ownerName = "";
		private int _numberMember;
		private int _maxMember;
		private int _trophy;
		private int _joinRule;
		private int _joinTrophy;
		/// <summary>
		/// Member rows are nested ClanMember messages, length-prefixed and in wire order; the list
		/// is readonly and never null.
		/// </summary>
		private readonly System.Collections.Generic.List<ClanMember> _member = new System.Collections.Generic.List<ClanMember>();
		private string _status = "";
		/// <summary>
		/// activityLog holds bare strings under tag 12, unlike ListActivity, whose entries are
		/// structured ActivityLog messages.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _activityLog = new System.Collections.Generic.List<string>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string owner { get { return _owner; } set { _owner = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ownerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ownerName { get { return _ownerName; } set { _ownerName = value; } }
		/// <summary>
		/// numberMember and maxMember are plain ints with default 0; an absent field and an
		/// explicit 0 read back the same.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"numberMember", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int numberMember { get { return _numberMember; } set { _numberMember = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"maxMember", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int maxMember { get { return _maxMember; } set { _maxMember = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int trophy { get { return _trophy; } set { _trophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"joinRule", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int joinRule { get { return _joinRule; } set { _joinRule = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"joinTrophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int joinTrophy { get { return _joinTrophy; } set { _joinTrophy = value; } }
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ClanMember> member { get { return _member; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string status { get { return _status; } set { _status = value; } }
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"activityLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> activityLog { get { return _activityLog; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Wrapper for a list of clans. Each ClanInfor inside carries its own member list, so one
	/// ClanList holds rows nested two levels deep, each level in wire order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClanList")]
	public class ClanList : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<ClanInfor> _clan = new System.Collections.Generic.List<ClanInfor>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"clan", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ClanInfor> clan { get { return _clan; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One row of ClanInfor.member: id, name, trophy, warPoint, level, receiveTroop, sendTroop and
	/// isNew. Every zero count and a false isNew are left off the wire, so a member known only by
	/// id and name costs just those two fields.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClanMember")]
	public class ClanMember : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _name = "";
		private int _trophy;
		private int _warPoint;
		private int _level;
		private int _receiveTroop;
		private int _sendTroop;
		private bool _isNew;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int trophy { get { return _trophy; } set { _trophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"warPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int warPoint { get { return _warPoint; } set { _warPoint = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"receiveTroop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int receiveTroop { get { return _receiveTroop; } set { _receiveTroop = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sendTroop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sendTroop { get { return _sendTroop; } set { _sendTroop = value; } }
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isNew", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isNew { get { return _isNew; } set { _isNew = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One entry of Tower.attacker: a screenname, an amount of silver, a message text and a time.
	/// silver is a long here while ActivityLog.silver is an int, so code moving silver from this
	/// entry into an int must narrow it explicitly.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DefenseLog")]
	public class DefenseLog : global::ProtoBuf.IExtensible
	{
		private string _screenname = "";
		private long _silver;
		private string _message = "";
		private long _time;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"screenname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string screenname { get { return _screenname; } set { _screenname = value; } }
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message { get { return _message; } set { _message = value; } }
		/// <summary>
		/// time is a long like ActivityLog.time and MsgLog.time; all three use the same varint
		/// form.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time { get { return _time; } set { _time = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Wrapper whose single repeated field carries ActivityLog entries under tag 1, in wire order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListActivity")]
	public class ListActivity : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<ActivityLog> _aLog = new System.Collections.Generic.List<ActivityLog>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aLog", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ActivityLog> aLog { get { return _aLog; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Wrapper for MsgLog entries under tag 1; order on the wire is list order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListMsg")]
	public class ListMsg : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<MsgLog> _aMsg = new System.Collections.Generic.List<MsgLog>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<MsgLog> aMsg { get { return _aMsg; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// A list of ListUser groups, each a named list of User. This gives two levels of nesting, so
	/// several named user lists travel in one message, each keeping its own order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListTopUser")]
	public class ListTopUser : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<ListUser> _aTop = new System.Collections.Generic.List<ListUser>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aTop", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<ListUser> aTop { get { return _aTop; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Wrapper for Tower entries; the field is named aTowr on the wire and in code alike.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListTower")]
	public class ListTower : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<Tower> _aTowr = new System.Collections.Generic.List<Tower>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aTowr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Tower> aTowr { get { return _aTowr; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// A named list of User messages. name has a higher tag than aUser, but protobuf-net matches
	/// fields by tag and not by position, so either may come first on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ListUser")]
	public class ListUser : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<User> _aUser = new System.Collections.Generic.List<User>();
		/// <summary>
		/// name starts as "" and an empty name is not written, so a group without a name reads back
		/// as "".
		/// </summary>
		private string _name = "";
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<User> aUser { get { return _aUser; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Answer to the game-server login, which LoginScene reads for ACT_LOGIN_TO_SERVER. LoginScene
	/// replaces GGMethod's sessionID only when session is non-empty and copies user into UserModel.
	/// It then adds each id of aHeroId as a hero and appends aMsg to UserModel.listMsgSystem. With
	/// aHeroId empty it loads StoryScene, otherwise HomeScene.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Login")]
	public class Login : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts as "", and an empty session is not written. LoginScene takes an empty string as
		/// "no new session" and keeps the one taken from the login server's JSON answer.
		/// </summary>
		private string _session = "";
		/// <summary>
		/// There is no initializer, so user stays null when field 2 is absent. LoginScene reads
		/// u.id and the following fields straight away.
		/// </summary>
		private User _user;
		/// <summary>
		/// Hero ids in wire order. LoginScene calls addHeroNew for each, and the id equal to
		/// user.firstHeroId goes to battle slot 1. With aHeroId [5, 9] and firstHeroId 9, both
		/// heroes are added and only hero 9 is set to slot 1.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _aHeroId = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Strings that LoginScene appends in order to UserModel.listMsgSystem. LoginScene does not
		/// clear that list first, so a second login in one run adds to what is already there.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _aMsg = new System.Collections.Generic.List<string>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"session", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string session { get { return _session; } set { _session = value; } }
		/// <summary>
		/// DefaultValue(null) on a nested message means a null user is left off the wire entirely
		/// and not written as an empty message.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public User user { get { return _user; } set { _user = value; } }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"aHeroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> aHeroId { get { return _aHeroId; } }
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"aMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<string> aMsg { get { return _aMsg; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One message entry of ListMsg: an id, its text and a long time. An entry with id 0, empty
	/// text and time 0 encodes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgLog")]
	public class MsgLog : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _message = "";
		private long _time;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string message { get { return _message; } set { _message = value; } }
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long time { get { return _time; } set { _time = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One gem: its own id, the gemId of its kind, the heroId it is tied to, a level and a point.
	/// PbHero.aGem and UserData.aGem both use this message, so a gem can be sent nested in a hero
	/// or in the account-wide list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbGem")]
	public class PbGem : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _gemId;
		/// <summary>
		/// heroId is an ordinary optional int, so a gem with heroId 0 carries no heroId field on
		/// the wire.
		/// </summary>
		private int _heroId;
		private int _level;
		private int _point;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gemId { get { return _gemId; } set { _gemId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroId { get { return _heroId; } set { _heroId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int point { get { return _point; } set { _point = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One hero: heroId, position, hp, attack, defense, anger and star, followed by its items, gems
	/// and kungfu as nested lists. heroId is the only required field of this message, so a PbHero
	/// always carries it, even when it is 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbHero")]
	public class PbHero : global::ProtoBuf.IExtensible
	{
		private int _heroId;
		private int _position;
		private int _hp;
		private int _attack;
		private int _defense;
		private int _anger;
		private int _star;
		/// <summary>
		/// The three nested lists are readonly and filled in place, so they are empty and never
		/// null for a hero that owns nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<PbItem> _aItem = new System.Collections.Generic.List<PbItem>();
		private readonly System.Collections.Generic.List<PbGem> _aGem = new System.Collections.Generic.List<PbGem>();
		private readonly System.Collections.Generic.List<PbKungfu> _aKungfu = new System.Collections.Generic.List<PbKungfu>();
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// IsRequired writes heroId every time: heroId 0 still goes out as 08 00, where an optional
		/// 0 would be skipped.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroId { get { return _heroId; } set { _heroId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int position { get { return _position; } set { _position = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp { get { return _hp; } set { _hp = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int attack { get { return _attack; } set { _attack = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int defense { get { return _defense; } set { _defense = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"anger", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int anger { get { return _anger; } set { _anger = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star { get { return _star; } set { _star = value; } }
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"aItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbItem> aItem { get { return _aItem; } }
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"aGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbGem> aGem { get { return _aGem; } }
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"aKungfu", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbKungfu> aKungfu { get { return _aKungfu; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One item: its own id, the itemId of its kind, the owning heroId, level and point, which is
	/// the same shape as PbGem, plus type and value.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbItem")]
	public class PbItem : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _itemId;
		private int _heroId;
		private int _level;
		private int _point;
		/// <summary>
		/// type and value are plain ints with default 0; this class sets no range on them.
		/// </summary>
		private int _type;
		private int _value;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId { get { return _itemId; } set { _itemId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroId { get { return _heroId; } set { _heroId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int point { get { return _point; } set { _point = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type { get { return _type; } set { _type = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int value { get { return _value; } set { _value = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One kungfu entry: its own id, the kungfuId of its kind, the owning heroId and a level. It
	/// appears both in PbHero.aKungfu and in UserData.aKungfu.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbKungfu")]
	public class PbKungfu : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _kungfuId;
		private int _heroId;
		private int _level;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kungfuId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int kungfuId { get { return _kungfuId; } set { _kungfuId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int heroId { get { return _heroId; } set { _heroId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// A number held for one userId and kungfuId pair, listed in UserData.aKungfuSoul. The class
	/// does not make pairs unique, so a list may repeat a pair.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PbKungfuSoul")]
	public class PbKungfuSoul : global::ProtoBuf.IExtensible
	{
		private int _userId;
		private int _kungfuId;
		private int _number;
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int userId { get { return _userId; } set { _userId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kungfuId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int kungfuId { get { return _kungfuId; } set { _kungfuId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int number { get { return _number; } set { _number = value; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Outgoing wrapper: the session, one Action, and further Actions in newAction. action and
	/// newAction are separate fields, so the single action is not part of newAction, and code
	/// handling both must look at each.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestData")]
	public class RequestData : global::ProtoBuf.IExtensible
	{
		private string _session = "";
		private Action _action;
		/// <summary>
		/// newAction entries are each length-prefixed under tag 3 and keep their list order.
		/// </summary>
		private readonly System.Collections.Generic.List<Action> _newAction = new System.Collections.Generic.List<Action>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"session", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string session { get { return _session; } set { _session = value; } }
		[global::System.ComponentModel.DefaultValue(null)]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Action action { get { return _action; } set { _action = value; } }
		/// <summary>
		/// Because the list has no setter, a sender adds actions with newAction.Add rather than
		/// assigning a new list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Action> newAction { get { return _newAction; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Incoming wrapper holding a list of Action envelopes. An empty response decodes to an empty
	/// aAction list, not null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResponseData")]
	public class ResponseData : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<Action> _aAction = new System.Collections.Generic.List<Action>();
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The only declared field uses tag 2, so anything the sender writes under tag 1 lands in
		/// extensionObject and not in a property.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"aAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<Action> aAction { get { return _aAction; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One tower: id, type, username, level, silver as a long, a countdown as an int, and the
	/// DefenseLog entries of its attackers in wire order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Tower")]
	public class Tower : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _type;
		private string _username = "";
		private int _level;
		private long _silver;
		/// <summary>
		/// countdown is an int, while silver beside it is a long; code that stores both in one
		/// place must keep their widths apart.
		/// </summary>
		private int _countdown;
		/// <summary>
		/// attacker entries are nested DefenseLog messages; an empty list writes nothing, so a
		/// tower with no attackers costs no bytes for this field.
		/// </summary>
		private readonly System.Collections.Generic.List<DefenseLog> _attacker = new System.Collections.Generic.List<DefenseLog>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type { get { return _type; } set { _type = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username { get { return _username; } set { _username = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int countdown { get { return _countdown; } set { _countdown = value; } }
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<DefenseLog> attacker { get { return _attacker; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// One account as LoginScene reads it from Login.user. LoginScene copies hornor into uydanh,
	/// rank[0] into rankCup, and strCountdown and shieldCountdown into the countdowns with
	/// DateTime.Now as their start. It also copies bonusNumber, msgNumber and achieveNumber into
	/// the new counts. clanName and teamUpgrade are not read there.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"User")]
	public class User : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _username = "";
		private string _screenname = "";
		private int _gold;
		/// <summary>
		/// silver is a long here, as in UserData, while ActivityLog and BattleResult keep silver as
		/// an int.
		/// </summary>
		private long _silver;
		private int _strength;
		private int _trophy;
		private int _hornor;
		private int _exp;
		private int _level;
		private int _currentMap;
		private int _strCountdown;
		private int _shieldCountdown;
		private int _clanId;
		private string _clanName = "";
		private int _firstHeroId;
		private int _bonusNumber;
		private int _msgNumber;
		private int _achieveNumber;
		private readonly System.Collections.Generic.List<int> _rank = new System.Collections.Generic.List<int>();
		private readonly System.Collections.Generic.List<int> _teamUpgrade = new System.Collections.Generic.List<int>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id { get { return _id; } set { _id = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username { get { return _username; } set { _username = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"screenname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string screenname { get { return _screenname; } set { _screenname = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gold { get { return _gold; } set { _gold = value; } }
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strength { get { return _strength; } set { _strength = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int trophy { get { return _trophy; } set { _trophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hornor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hornor { get { return _hornor; } set { _hornor = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exp { get { return _exp; } set { _exp = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"currentMap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currentMap { get { return _currentMap; } set { _currentMap = value; } }
		/// <summary>
		/// LoginScene stores this int in countDownStrength and stamps lastTimeStrength with
		/// DateTime.Now. The countdown therefore runs from the moment the answer is handled and not
		/// from when it was sent; shieldCountdown is handled the same way.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"strCountdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strCountdown { get { return _strCountdown; } set { _strCountdown = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"shieldCountdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int shieldCountdown { get { return _shieldCountdown; } set { _shieldCountdown = value; } }
		/// <summary>
		/// LoginScene builds a ClanModel only when clanId is above 0, so 0, which is also what an
		/// absent field reads as, means no clan to that code.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"clanId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int clanId { get { return _clanId; } set { _clanId = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"clanName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string clanName { get { return _clanName; } set { _clanName = value; } }
		/// <summary>
		/// firstHeroId picks which id of Login.aHeroId goes to battle slot 1. If it matches none of
		/// them, no hero is set to battle by that loop.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"firstHeroId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int firstHeroId { get { return _firstHeroId; } set { _firstHeroId = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"bonusNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bonusNumber { get { return _bonusNumber; } set { _bonusNumber = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"msgNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int msgNumber { get { return _msgNumber; } set { _msgNumber = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"achieveNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int achieveNumber { get { return _achieveNumber; } set { _achieveNumber = value; } }
		/// <summary>
		/// LoginScene reads rank[0] with no length check, so the login answer is expected to carry
		/// at least one rank value. Tag 20 needs the two key bytes A0 01 before each value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> rank { get { return _rank; } }
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"teamUpgrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> teamUpgrade { get { return _teamUpgrade; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}

	/// <summary>
	/// Account snapshot: heroes, loose items and gems, currencies, trophy, hornor, rankTrophy,
	/// level, name, kungfu, kungfu soul counts and teamUpgrade. Heroes carry their own item, gem
	/// and kungfu lists inside PbHero, so the same kinds of entry can appear at two depths of one
	/// UserData.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserData")]
	public class UserData : global::ProtoBuf.IExtensible
	{
		private readonly System.Collections.Generic.List<PbHero> _aHero = new System.Collections.Generic.List<PbHero>();
		private readonly System.Collections.Generic.List<PbItem> _aItem = new System.Collections.Generic.List<PbItem>();
		private readonly System.Collections.Generic.List<PbGem> _aGem = new System.Collections.Generic.List<PbGem>();
		/// <summary>
		/// silver has tag 4 here and tag 5 in User; tag numbers belong to each message, so equal
		/// names need not share a number.
		/// </summary>
		private long _silver;
		private int _gold;
		private int _trophy;
		private int _hornor;
		private int _rankTrophy;
		private int _level;
		private string _name = "";
		private readonly System.Collections.Generic.List<PbKungfu> _aKungfu = new System.Collections.Generic.List<PbKungfu>();
		private readonly System.Collections.Generic.List<PbKungfuSoul> _aKungfuSoul = new System.Collections.Generic.List<PbKungfuSoul>();
		/// <summary>
		/// teamUpgrade uses tag 13 here and tag 21 in User. Both are unpacked repeated ints, so
		/// each value carries its own key.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _teamUpgrade = new System.Collections.Generic.List<int>();
		private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"aHero", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbHero> aHero { get { return _aHero; } }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"aItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbItem> aItem { get { return _aItem; } }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"aGem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbGem> aGem { get { return _aGem; } }
		[global::System.ComponentModel.DefaultValue(default(long))]
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long silver { get { return _silver; } set { _silver = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gold { get { return _gold; } set { _gold = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"trophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int trophy { get { return _trophy; } set { _trophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"hornor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hornor { get { return _hornor; } set { _hornor = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rankTrophy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rankTrophy { get { return _rankTrophy; } set { _rankTrophy = value; } }
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level { get { return _level; } set { _level = value; } }
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name { get { return _name; } set { _name = value; } }
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"aKungfu", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbKungfu> aKungfu { get { return _aKungfu; } }
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"aKungfuSoul", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<PbKungfuSoul> aKungfuSoul { get { return _aKungfuSoul; } }
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"teamUpgrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> teamUpgrade { get { return _teamUpgrade; } }
		#region IExtensible Members
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
}
