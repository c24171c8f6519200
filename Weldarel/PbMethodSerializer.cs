/*
 * Encodes and decodes 34 message types in the protocol buffers wire format through protobuf-net's
 * TypeModel hooks. The base model resolves a runtime type to a key through GetKeyImpl and passes
 * that key to Serialize or Deserialize, which cast the object and call the matching private Write
 * or Read overload. Nested messages are handled by direct recursion between these overloads, each
 * body wrapped in a sub-item token pair on the same writer or reader. Every Read builds its
 * instance lazily, registers it with NoteObject, and keeps unrecognised fields as extension data,
 * which the matching Write emits again after its known fields.
 */
using System.Collections.Generic;

/// <summary>
/// Serializer model in which every message type has its own hand-expanded Write and Read pair
/// instead of being reflected at run time. Field numbers and wire types in those pairs are the wire
/// contract: renumbering a field, or writing it with another type, breaks exchange with any peer
/// built from the old numbering. Each type's key in knownTypes must match the case with the same
/// number in both Deserialize and Serialize, so adding a type means changing all three places
/// together.
/// </summary>
public sealed class PbMethodSerializer : ProtoBuf.Meta.TypeModel
{
  /// <summary>
  /// Capacity 34 equals the number of registered types, so the table never grows. Keys run densely
  /// from 0 to 33.
  /// </summary>
  private static readonly Dictionary<System.Type, int> knownTypes = new Dictionary<System.Type, int>(34);

  /// <summary>
  /// Fills the type table once, before any lookup can run. Keys follow the alphabetical order of
  /// the type names. The order has no meaning on the wire, but each number is also a case label
  /// below and must stay unique.
  /// </summary>
  static PbMethodSerializer()
  {
    // Dictionary.Add throws when a key is already present, so registering the same type twice
    // would make the static constructor throw. Every later use of PbMethodSerializer would then
    // fail with a type initialization error, not only the lookup for that type.
    knownTypes.Add(typeof(melrano.Action), 0);
    knownTypes.Add(typeof(melrano.ActivityLog), 1);
    knownTypes.Add(typeof(melrano.Attack), 2);
    knownTypes.Add(typeof(melrano.BattleResult), 3);
    knownTypes.Add(typeof(melrano.ChatHistory), 4);
    knownTypes.Add(typeof(melrano.ChatMsg), 5);
    knownTypes.Add(typeof(melrano.ClanInfor), 6);
    knownTypes.Add(typeof(melrano.ClanList), 7);
    knownTypes.Add(typeof(melrano.ClanMember), 8);
    knownTypes.Add(typeof(melrano.CommonVector), 9);
    knownTypes.Add(typeof(melrano.DefenseLog), 10);
    knownTypes.Add(typeof(melrano.Kingdom), 11);
    knownTypes.Add(typeof(melrano.KingdomMember), 12);
    // ListActivity gets 13 and its element type ActivityLog gets 1. A list type and its element
    // type have unrelated keys because nested elements never pass through this table: the
    // containing Write and Read call the element's overload directly.
    knownTypes.Add(typeof(melrano.ListActivity), 13);
    knownTypes.Add(typeof(melrano.ListKingdomMember), 14);
    knownTypes.Add(typeof(melrano.ListMsg), 15);
    knownTypes.Add(typeof(melrano.ListTopBattle), 16);
    knownTypes.Add(typeof(melrano.ListTopUser), 17);
    knownTypes.Add(typeof(melrano.ListTower), 18);
    knownTypes.Add(typeof(melrano.ListUser), 19);
    knownTypes.Add(typeof(melrano.Login), 20);
    knownTypes.Add(typeof(melrano.MsgLog), 21);
    knownTypes.Add(typeof(melrano.PbGem), 22);
    knownTypes.Add(typeof(melrano.PbHero), 23);
    knownTypes.Add(typeof(melrano.PbItem), 24);
    knownTypes.Add(typeof(melrano.PbKungfu), 25);
    knownTypes.Add(typeof(melrano.PbKungfuSoul), 26);
    knownTypes.Add(typeof(melrano.PbSlot), 27);
    knownTypes.Add(typeof(melrano.RequestData), 28);
    knownTypes.Add(typeof(melrano.ResponseData), 29);
    knownTypes.Add(typeof(melrano.TopBattle), 30);
    knownTypes.Add(typeof(melrano.Tower), 31);
    knownTypes.Add(typeof(melrano.User), 32);
    // UserData holds the highest key, 33. A type added after it would take 34 and needs a case 34
    // in both Deserialize and Serialize. Without them GetKeyImpl would return 34, but both
    // switches would fall through to their default branch and do nothing.
    knownTypes.Add(typeof(melrano.UserData), 33);
  }

  /// <summary>
  /// Writes an Action as field 1, actionId (varint), and field 2, data (length-delimited bytes). A
  /// zero actionId and null data are left out. An empty byte array is not null, so it is still
  /// written, as a header followed by a zero length.
  /// </summary>
  private static void Write(melrano.Action a, ProtoBuf.ProtoWriter b)
  {
    // Only the exact type is accepted: a derived instance throws instead of being written as its
    // base. A null argument fails on GetType, so every caller must pass a real instance.
    if (a.GetType() != typeof(melrano.Action))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.Action), a.GetType());
    {
      // An actionId of 150 is written as 08 96 01. The header is 1 × 8 + 0, and 150 is split into
      // 7-bit groups, lowest first. The first group, 0x16, gets its top bit set to 0x96 because
      // another byte follows, and the second group is 01.
      int val = a.actionId;
      // Zero is never written. On reading, an absent field leaves the value the new instance
      // starts with.
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // For a non-empty array the field costs one header byte (0x12), a length varint and the bytes
    // themselves. A 200-byte array takes 1 + 2 + 200 = 203 bytes.
    if (a.data != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteBytes(a.data, b);
    }
    // Unknown fields kept from an earlier read of this object are written back after the known
    // ones, so a message passes through without losing them.
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads fields until ReadFieldHeader returns 0, which happens at the end of the stream or of the
  /// enclosing sub-item. With a null argument the instance is created on the first field. With an
  /// existing one, the incoming fields overwrite or extend it.
  /// </summary>
  private static melrano.Action Read(melrano.Action a, ProtoBuf.ProtoReader b)
  {
    int num;
    // After each header, b holds the field number and wire type of a value that has not been read
    // yet. Every branch below must consume that value, or the next ReadFieldHeader would start
    // inside it and misread the rest of the message.
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          // The instance is created lazily, then registered with NoteObject before any field is
          // stored, so the reader already knows the object while its fields are being filled.
          if (a == null) {
            melrano.Action next = new melrano.Action();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // Repeated occurrences overwrite. A field 1 sent first as 5 and then as 9 leaves
          // actionId at 9. A passed-in instance loses its earlier actionId in the same way as soon
          // as field 1 arrives.
          a.actionId = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.Action next = new melrano.Action();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // AppendBytes concatenates instead of replacing. If field 2 arrives twice, first with 3
          // bytes and then with 2, data ends up 5 bytes long. Bytes already present on a passed-in
          // instance are kept in front.
          byte[] bytes = ProtoBuf.ProtoReader.AppendBytes(a.data, b);
          if (bytes != null) {
            a.data = bytes;
          }
          continue;
      }
      // Any field number not matched above, including fields a newer sender adds, is stored as
      // extension data instead of being skipped. Write emits it again.
      if (a == null) {
        melrano.Action next = new melrano.Action();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      // Extension data is stored on the instance, so a has to exist before this call even if no
      // known field has come first. A body made only of unknown fields still yields an Action that
      // can carry them back out through Write.
      b.AppendExtensionData(a);
    }
    // A message with no fields at all still yields an instance, so Read never returns null.
    if (a == null) {
      melrano.Action next = new melrano.Action();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    // When the caller passed an instance, the same reference comes back with the incoming fields
    // merged into it. With null, the result is whichever instance was built above.
    return a;
  }

  /// <summary>
  /// Writes fields 1 to 14 in ascending order. Field 5, hero, is repeated. Field 11, time, is
  /// 64-bit. Fields 12 and 14 are flags.
  /// </summary>
  private static void Write(melrano.ActivityLog a, ProtoBuf.ProtoWriter b)
  {
    // The subtype check runs before the first WriteFieldHeader, so a rejected object puts none of
    // its fields on the writer.
    if (a.GetType() != typeof(melrano.ActivityLog))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ActivityLog), a.GetType());
    {
      // An id of 300 is written as 08 AC 02. The value 127 still fits in the single value byte 7F,
      // and 128 already needs two bytes, 80 01, because each byte carries only seven bits of the
      // number.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.oppId;
      if (val != 0)
      {
        // Field 2 uses header byte 0x10 (2 × 8 + 0). Only zero is skipped, so a negative oppId is
        // still written, and it takes the ten-byte sign-extended form.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // Null and empty strings are both left out, so after a round trip an empty name cannot be told
    // apart from a missing one.
    if (a.oppName != null && a.oppName != "")
    {
      // Header 0x1A is 3 × 8 + 2, the length-delimited wire type. The name is written as UTF-8
      // behind a byte-count prefix, so "abc" becomes 1A 03 61 62 63. A character outside ASCII
      // adds more than one to that count.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.oppName, b);
    }
    if (a.clanName != null && a.clanName != "")
    {
      // clanName uses header 0x22 (4 × 8 + 2) and the same length-prefixed UTF-8 encoding as
      // oppName. A two-character ASCII name therefore costs four bytes in all.
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.clanName, b);
    }
    if (a.hero != null)
    {
      // Each element carries its own header, which is the unpacked form. For [1, 2, 300] the bytes
      // are 28 01 28 02 28 AC 02, seven in all. A null list writes nothing, and so does an empty
      // one.
      using (List<int>.Enumerator enumerator = a.hero.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
          // A negative value costs ten bytes, because WriteInt32 sign-extends to 64 bits before
          // varint encoding. 300 costs two bytes, AC 02.
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    {
      // A trophy of 1000 becomes 30 E8 07. The header is 6 × 8 = 0x30. 1000 is 7 × 128 + 104, so
      // the first value byte is 104 with the continuation bit set (E8) and the second is 07.
      int val = a.trophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // In this message silver is an int written with WriteInt32 under header 0x38. DefenseLog,
      // Tower, User and UserData carry their silver as a long written with WriteInt64 instead.
      int val = a.silver;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // hornor goes under header 0x40 (8 × 8 + 0). Every field number up to 15 keeps its header in
      // a single byte, so each of these scalars costs one header byte plus its varint.
      int val = a.hornor;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // revenge uses header 0x48 (9 × 8 + 0). A revenge of 2 is written as 48 02, and a revenge of
      // 0 adds nothing.
      int val = a.revenge;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // type is field 10, header 0x50. A type of 3 is written as 50 03. The reader accepts it in
      // any position relative to the other fields.
      int val = a.type;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // Time is 64-bit on both sides: WriteInt64 here and ReadInt64 in case 11. Narrowing either
      // side would cut off large values.
      long val = a.time;
      // A time of 5,000,000,000 needs 33 bits, so it takes five varint bytes after header 0x58.
      // Cast to an int, the same value would become 705,032,704.
      if (val != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    {
      // False is the default and is not written. Only true puts anything on the wire: header 0x60
      // (12 × 8 + 0), then 01.
      bool val = a.replay;
      if (val)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(val, b);
      }
    }
    {
      // aevent is field 13, header 0x68 (13 × 8 + 0), and is skipped at zero like the other ints
      // in this message.
      int val = a.aevent;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // Same rule as replay: a false isWin produces no bytes, and the reader keeps the starting
      // value.
      bool val = a.isWin;
      if (val)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(val, b);
      }
    }
    // Kept extension data is appended after field 14, so an unknown field that came first in the
    // input is last in the output. Readers do not rely on field order, so the re-encoded message
    // still decodes to the same values.
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads an ActivityLog. The cases mirror the field numbers used by Write. Scalars overwrite on
  /// every occurrence, so if a field appears twice, the last value wins.
  /// </summary>
  private static melrano.ActivityLog Read(melrano.ActivityLog a, ProtoBuf.ProtoReader b)
  {
    int num;
    // Each pass handles one field, or one run of the same repeated field. Known fields end with
    // continue and jump straight back here. Field numbers not matched in the switch fall through
    // to the extension-data path below it.
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.oppId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadString reads the byte-count prefix and then that many UTF-8 bytes. A three-byte
          // name therefore takes four value bytes on the wire.
          string str1 = b.ReadString();
          if (str1 != null) {
            a.oppName = str1;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.clanName = str2;
          }
          continue;
        case 5:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints = a.hero;
          if (ints == null) {
            ints = new List<int>();
          }
          // A length-delimited header on a repeated scalar field means the packed form: one
          // length, then varints back to back. For [1, 2, 300] on field 5 the bytes are 2A 04 01
          // 02 AC 02. HasSubValue stops when the declared length is used up.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints.Add(b.ReadInt32());
            // EndSubItem hands back the token from StartSubItem and restores the enclosing
            // ActivityLog's limit. Without it, the next header would be read under the packed
            // block that has just run out.
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            // The whole packed block has been consumed, so the unpacked loop is skipped. A later
            // field 5, packed or unpacked, comes back through this case and adds to the same list.
            continue;
          }
          // Unpacked form. The first element's header has already been consumed.
          // TryReadFieldHeader consumes the next header only when it has the same field number, so
          // a run of consecutive field 5 entries is read in one pass and any other field is left
          // for the outer loop.
          int fieldNumber = b.FieldNumber;
          // Take the bytes 28 01 28 02 30 05, where ReadFieldHeader has already consumed the first
          // 28. This loop adds 1, TryReadFieldHeader takes the next 28, the loop adds 2, and then
          // it sees field 6 and returns false. The outer loop goes on to read trophy.
          do {
            ints.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber));
          continue;
        case 6:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.silver = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.hornor = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.revenge = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.type = b.ReadInt32();
          continue;
        case 11:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.time = b.ReadInt64();
          continue;
        case 12:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // True arrives as 01 and sets replay. This writer never sends false, so data from it can
          // only switch replay on. An explicit 00 from another peer switches it off.
          a.replay = b.ReadBoolean();
          continue;
        case 13:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.aevent = b.ReadInt32();
          continue;
        case 14:
          if (a == null) {
            melrano.ActivityLog next = new melrano.ActivityLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // isWin follows the same varint-as-boolean rule as replay, under header 0x70 (14 × 8 +
          // 0). It is the last known field of ActivityLog.
          a.isWin = b.ReadBoolean();
          continue;
      }
      if (a == null) {
        melrano.ActivityLog next = new melrano.ActivityLog();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      // An unrecognised field such as 15, a varint with header 0x78, ends up here. It is written
      // back by AppendExtensionData at the end of Write, so a newer sender's field survives a pass
      // through this code.
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ActivityLog next = new melrano.ActivityLog();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes an Attack. Fields 1 to 4 are scalars that are skipped at zero. Fields 5 and 6 are
  /// repeated ints written unpacked, one header per element.
  /// </summary>
  private static void Write(melrano.Attack a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.Attack))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.Attack), a.GetType());
    {
      // A team of 1 is written as 08 01. A team of 0 is left out and reads back as whatever
      // starting value a new Attack has.
      int val = a.team;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.pos;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // This actionId is field 3 of Attack. It shares only its member name with field 1 of Action,
      // because each message numbers its own fields independently.
      int val = a.actionId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // anger is field 4, header 0x20. An anger of 100 is written as 20 64, and 200 needs two
      // value bytes, 20 C8 01.
      int val = a.anger;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // A null list and an empty list both produce no bytes, and a reader sees no difference between
    // them.
    if (a.removeEffect != null)
    {
      using (List<int>.Enumerator enumerator = a.removeEffect.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // A beEffect of [7, 8] is written as 30 07 30 08, one header per element. Every removeEffect
    // entry comes before it.
    if (a.beEffect != null)
    {
      using (List<int>.Enumerator enumerator = a.beEffect.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads an Attack. Fields 5 and 6 accept both the packed and the unpacked encoding, whichever
  /// the sender used.
  /// </summary>
  private static melrano.Attack Read(melrano.Attack a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // A later team value replaces an earlier one. Only the repeated fields 5 and 6 of Attack
          // accumulate across occurrences.
          a.team = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.pos = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.actionId = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.anger = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints1 = a.removeEffect;
          if (ints1 == null) {
            ints1 = new List<int>();
          }
          // Packed removeEffect: a length prefix followed by bare varints, read until the length
          // is consumed.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints1.Add(b.ReadInt32());
            // EndSubItem closes the packed removeEffect block and gives the reader back the limit
            // of the surrounding Attack.
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          // Unpacked removeEffect: consecutive field 5 headers are consumed here. Entries
          // separated by other fields come back through case 5 on later passes of the loop.
          int fieldNumber1 = b.FieldNumber;
          do {
            ints1.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 6:
          if (a == null) {
            melrano.Attack next = new melrano.Attack();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints2 = a.beEffect;
          if (ints2 == null) {
            ints2 = new List<int>();
          }
          // A packed beEffect of [7, 8] arrives as 32 02 07 08: header 6 × 8 + 2, length 2, then
          // two one-byte varints.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints2.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          // Here the field number is 6. A field 5 entry placed between two runs of field 6 ends
          // this loop and is handled by case 5, and the next field 6 run comes back to this case.
          int fieldNumber2 = b.FieldNumber;
          do {
            ints2.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
      }
      if (a == null) {
        melrano.Attack next = new melrano.Attack();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      // Numbers above 6, such as a field 7 from a newer sender, are stored on the Attack here and
      // written again by Write after beEffect.
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.Attack next = new melrano.Attack();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a BattleResult. Fields 1 to 4 and 11 to 12 are repeated ints, field 5 is a list of
  /// nested Attack messages, and the rest are scalars.
  /// </summary>
  private static void Write(melrano.BattleResult a, ProtoBuf.ProtoWriter b)
  {
    // A BattleResult subclass is refused here, before team1 or any other field is written.
    if (a.GetType() != typeof(melrano.BattleResult))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.BattleResult), a.GetType());
    // A team1 of [3, 4] is written as 08 03 08 04. An empty list and a null list both add no
    // bytes.
    if (a.team1 != null)
    {
      using (List<int>.Enumerator enumerator = a.team1.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // team2 entries carry header 0x10 (2 × 8 + 0), one per element. A list of five small ids costs
    // ten bytes.
    if (a.team2 != null)
    {
      using (List<int>.Enumerator enumerator = a.team2.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // team1Point uses header 0x18, and team2Point below uses 0x20. Values of 500 take two bytes
    // each, F4 03.
    if (a.team1Point != null)
    {
      using (List<int>.Enumerator enumerator = a.team1Point.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    if (a.team2Point != null)
    {
      using (List<int>.Enumerator enumerator = a.team2Point.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // Each Attack entry gets header 0x2A (5 × 8 + 2), the length-delimited wire type. The int
    // lists before it use varint headers instead.
    if (a.attack != null)
    {
      using (List<melrano.Attack>.Enumerator enumerator = a.attack.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.Attack current = enumerator.Current;
          // Each Attack is a length-delimited sub-item. StartSubItem reserves the length prefix
          // and EndSubItem fills it in once the nested body is done. Every token must be handed
          // back exactly once, in the nesting order.
          ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // A null element fails inside Write on GetType, so the list must hold no nulls.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    {
      // Star is written even when it is 0, unlike every other scalar in this message, so field 6
      // is always present: 30 00 for a zero star.
      ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
      ProtoBuf.ProtoWriter.WriteInt32(a.star, b);
    }
    {
      // exp uses header 0x38 (7 × 8 + 0) and, unlike star, is left out at zero. An exp of 2000 is
      // written as 38 D0 0F.
      int val = a.exp;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // silver is an int in this message, written with WriteInt32 under header 0x40 (8 × 8), as in
      // ActivityLog.
      int val = a.silver;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // heroSppTeam1 is field 9 with header 0x48. heroSppTeam2 below is field 10 with header 0x50.
      // Both are skipped at zero.
      int val = a.heroSppTeam1;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.heroSppTeam2;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // team1Value is field 11, header 0x58. The repeated lists resume here after the scalars, which
    // shows that the repeated fields of a message need not have consecutive numbers.
    if (a.team1Value != null)
    {
      using (List<int>.Enumerator enumerator = a.team1Value.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // team2Value entries carry header 0x60 (12 × 8 + 0). A value of 10000 is written as 60 90 4E.
    if (a.team2Value != null)
    {
      using (List<int>.Enumerator enumerator = a.team2Value.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    {
      // attackerId is field 13, header 0x68. It is the highest number BattleResult writes itself,
      // before any kept unknown fields.
      int val = a.attackerId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a BattleResult. Field 6 is always sent by Write, but this reader does not require it: a
  /// missing star leaves the starting value.
  /// </summary>
  private static melrano.BattleResult Read(melrano.BattleResult a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints1 = a.team1;
          if (ints1 == null) {
            ints1 = new List<int>();
          }
          // A packed team1 of [3, 4] arrives as 0A 02 03 04, with header 1 × 8 + 2. The same
          // values unpacked are 08 03 08 04 and take the path below.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints1.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          // The field number here is 1. The run stops at the first header with another number, or
          // at the end of the BattleResult.
          int fieldNumber1 = b.FieldNumber;
          do {
            ints1.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 2:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints2 = a.team2;
          if (ints2 == null) {
            ints2 = new List<int>();
          }
          // team2 accepts the packed header 0x12 as well as the unpacked 0x10 that this writer
          // produces.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints2.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ints2.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
        case 3:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints3 = a.team1Point;
          if (ints3 == null) {
            ints3 = new List<int>();
          }
          // A packed team1Point uses header 0x1A and an unpacked one uses 0x18. Either way the
          // values are read with ReadInt32.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints3.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber3 = b.FieldNumber;
          do {
            ints3.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber3));
          continue;
        case 4:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints4 = a.team2Point;
          if (ints4 == null) {
            ints4 = new List<int>();
          }
          // A packed team2Point uses header 0x22 and an unpacked one uses 0x20.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints4.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber4 = b.FieldNumber;
          do {
            ints4.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber4));
          continue;
        case 5:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.Attack> list = a.attack;
          if (list == null) {
            list = new List<melrano.Attack>();
          }
          // Each element is its own length-delimited sub-item. Read receives null, so every
          // element becomes a new Attack instead of being merged into the previous one.
          int fieldNumber5 = b.FieldNumber;
          // Two Attack entries in a row, each framed as 2A followed by its length, are read by two
          // passes of this do loop before control returns to the switch.
          do {
            // StartSubItem limits the reader to the element's declared length, so the nested Read
            // stops at the element's end, not at the end of the outer message.
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.Attack next1 = PbMethodSerializer.Read((melrano.Attack) null, b);
            // EndSubItem restores the BattleResult limit that StartSubItem saved in the token, so
            // the next header is read from the parent message again.
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber5));
          continue;
        case 6:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // This writer always sends star, so a zero star arrives as 30 00 and sets 0 explicitly.
          // It replaces any other value a passed-in instance held.
          a.star = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.exp = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadInt32 here matches the WriteInt32 used for this message's silver. A peer sending a
          // 64-bit silver under field 8 would not match it.
          a.silver = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroSppTeam1 = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroSppTeam2 = b.ReadInt32();
          continue;
        case 11:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints5 = a.team1Value;
          if (ints5 == null) {
            ints5 = new List<int>();
          }
          // A packed team1Value uses header 0x5A (11 × 8 + 2), followed by the byte length of the
          // varints.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints5.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber6 = b.FieldNumber;
          do {
            ints5.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber6));
          continue;
        case 12:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints6 = a.team2Value;
          if (ints6 == null) {
            ints6 = new List<int>();
          }
          // A packed team2Value uses header 0x62 (12 × 8 + 2).
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints6.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber7 = b.FieldNumber;
          do {
            ints6.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber7));
          continue;
        case 13:
          if (a == null) {
            melrano.BattleResult next = new melrano.BattleResult();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.attackerId = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.BattleResult next = new melrano.BattleResult();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      // Every field number from 1 to 13 has a case, so only numbers above 13 reach this point.
      // They are stored rather than skipped.
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.BattleResult next = new melrano.BattleResult();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ChatHistory: only field 1, a list of ChatMsg sub-items, plus any kept unknown fields.
  /// </summary>
  private static void Write(melrano.ChatHistory a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ChatHistory))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ChatHistory), a.GetType());
    // Messages go out in list order, each under header 0x0A (1 × 8 + 2) with its own length
    // prefix.
    if (a.aChat != null)
    {
      using (List<melrano.ChatMsg>.Enumerator enumerator = a.aChat.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ChatMsg current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // The ChatMsg overload writes only the message body. The header and the length around it
          // come from the calls on either side.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ChatHistory. With a single known field, an if/else takes the place of the switch, with
  /// the same behaviour.
  /// </summary>
  private static melrano.ChatHistory Read(melrano.ChatHistory a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      // Only number 1 is decoded. Any other positive number takes the else branch, whatever its
      // wire type.
      if (num == 1)
      {
        if (a == null) {
          melrano.ChatHistory next = new melrano.ChatHistory();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.ChatMsg> list = a.aChat;
        if (list == null) {
          list = new List<melrano.ChatMsg>();
        }
        // Consecutive field 1 headers are read as one run. Each element starts from null, so every
        // message is a separate instance.
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // Each ChatMsg is read inside the limit set by StartSubItem. Its Read loop therefore
          // ends where the element ends, and the next field 1 header is left for
          // TryReadFieldHeader.
          melrano.ChatMsg next1 = PbMethodSerializer.Read((melrano.ChatMsg) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        // Every field number other than 1 is kept as extension data.
        if (a == null) {
          melrano.ChatHistory next = new melrano.ChatHistory();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ChatHistory next = new melrano.ChatHistory();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ChatMsg. Field 1, reqTime, is 64-bit. Fields 3 and 4 are strings that are skipped
  /// when null or empty.
  /// </summary>
  private static void Write(melrano.ChatMsg a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ChatMsg))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ChatMsg), a.GetType());
    {
      // A 64-bit varint can take up to ten bytes. A zero time takes none, because it is not
      // written.
      long val = a.reqTime;
      if (val != 0L)
      {
        // reqTime uses header 0x08 and the 64-bit writer, so values beyond the int range keep all
        // their bits.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    {
      int val = a.userId;
      if (val != 0)
      {
        // userId uses header 0x10. A userId of 0 does not appear on the wire at all.
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.screenName != null && a.screenName != "")
    {
      // screenName is field 3, header 0x1A, written as UTF-8 behind its byte count.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.screenName, b);
    }
    if (a.message != null && a.message != "")
    {
      // message is field 4, header 0x22. A 200-byte message needs the two-byte length C8 01, so
      // the field takes 1 + 2 + 200 = 203 bytes.
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.message, b);
    }
    {
      int val = a.type;
      if (val != 0)
      {
        // type is field 5, header 0x28. A type of 2 is written as 28 02.
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ChatMsg. Cases 1 and 5 are varints, cases 3 and 4 are strings, and any other field
  /// goes to extension data.
  /// </summary>
  private static melrano.ChatMsg Read(melrano.ChatMsg a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ChatMsg next = new melrano.ChatMsg();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadInt64 decodes the full varint that WriteInt64 produced, so a five-byte value such
          // as 5,000,000,000 comes back unchanged.
          a.reqTime = b.ReadInt64();
          continue;
        case 2:
          if (a == null) {
            melrano.ChatMsg next = new melrano.ChatMsg();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.userId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.ChatMsg next = new melrano.ChatMsg();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // If screenName or message is sent more than once, the last occurrence is kept.
          string str1 = b.ReadString();
          if (str1 != null) {
            a.screenName = str1;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.ChatMsg next = new melrano.ChatMsg();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.message = str2;
          }
          continue;
        case 5:
          if (a == null) {
            melrano.ChatMsg next = new melrano.ChatMsg();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.type = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.ChatMsg next = new melrano.ChatMsg();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ChatMsg next = new melrano.ChatMsg();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ClanInfor with twelve fields. Field 10 holds nested ClanMember messages and field 12
  /// repeated strings.
  /// </summary>
  private static void Write(melrano.ClanInfor a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ClanInfor))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ClanInfor), a.GetType());
    {
      // id uses header 0x08. An id of 500 is written as 08 F4 03, and an id of 0 is not sent.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.name != null && a.name != "")
    {
      // name is field 2, header 0x12 (2 × 8 + 2), length-prefixed UTF-8.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.name, b);
    }
    if (a.owner != null && a.owner != "")
    {
      // owner is field 3, header 0x1A, and ownerName below is field 4, header 0x22. They are two
      // independent strings on the wire.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.owner, b);
    }
    if (a.ownerName != null && a.ownerName != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.ownerName, b);
    }
    {
      int val = a.numberMember;
      if (val != 0)
      {
        // numberMember is field 5, header 0x28. It is taken from the field, not counted from the
        // member list, so the two can differ.
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.maxMember;
      if (val != 0)
      {
        // maxMember is field 6, header 0x30. A maxMember of 50 is written as 30 32.
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.trophy;
      if (val != 0)
      {
        // trophy is field 7, header 0x38. A trophy of 1000 is written as 38 E8 07.
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.joinRule;
      if (val != 0)
      {
        // joinRule is field 8, header 0x40. It is skipped at zero, so a rule value of 0 is never
        // sent explicitly.
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.joinTrophy;
      if (val != 0)
      {
        // joinTrophy is field 9, header 0x48. A joinTrophy of 100 is written as 48 64.
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // Members are written in list order. The reader adds them in the order they arrive, so the
    // order holds across a round trip.
    if (a.member != null)
    {
      using (List<melrano.ClanMember>.Enumerator enumerator = a.member.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ClanMember current = enumerator.Current;
          // Every member entry uses header 0x52 (10 × 8 + 2), followed by the length of that
          // member's body.
          ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.status != null && a.status != "")
    {
      // status is field 11, header 0x5A, and comes after the member list on the wire.
      ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.status, b);
    }
    // Repeated strings always take one header per entry. Null entries are not filtered out before
    // WriteString.
    if (a.activityLog != null)
    {
      using (List<string>.Enumerator enumerator = a.activityLog.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string current = enumerator.Current;
          // Field 12 uses header 0x62. The list ["a", "b"] becomes 62 01 61 62 01 62. An empty
          // string in the list is still written, as 62 00.
          ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ClanInfor. String fields are replaced only when ReadString returns a value.
  /// </summary>
  private static melrano.ClanInfor Read(melrano.ClanInfor a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadString reads the length prefix and then that many UTF-8 bytes. A two-byte name
          // takes 12 02 followed by its bytes.
          string str1 = b.ReadString();
          if (str1 != null) {
            a.name = str1;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.owner = str2;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str3 = b.ReadString();
          if (str3 != null) {
            a.ownerName = str3;
          }
          continue;
        case 5:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // numberMember is stored as sent. It is not checked against the number of field 10
          // entries in the same message.
          a.numberMember = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.maxMember = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.joinRule = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.joinTrophy = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.ClanMember> list = a.member;
          if (list == null) {
            list = new List<melrano.ClanMember>();
          }
          // Members arrive as consecutive length-delimited sub-items of field 10. Each is read
          // from a fresh instance.
          int fieldNumber = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            // An all-default member is sent as 52 00, an empty body, and the nested Read still
            // produces a ClanMember for it.
            melrano.ClanMember next1 = PbMethodSerializer.Read((melrano.ClanMember) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber));
          continue;
        case 11:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str4 = b.ReadString();
          if (str4 != null) {
            a.status = str4;
          }
          continue;
        case 12:
          if (a == null) {
            melrano.ClanInfor next = new melrano.ClanInfor();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<string> strs = a.activityLog;
          if (strs == null) {
            strs = new List<string>();
          }
          // Strings cannot be packed, so only the one-header-per-entry form is handled here.
          int fieldNumber1 = b.FieldNumber;
          do {
            // Each string is read whole from its own length prefix. A zero-length entry still adds
            // an element, so positions in the list are kept.
            strs.Add(b.ReadString());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
      }
      if (a == null) {
        melrano.ClanInfor next = new melrano.ClanInfor();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ClanInfor next = new melrano.ClanInfor();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ClanList: field 1 is a list of nested ClanInfor, and each of those holds its own
  /// member list, giving three levels of sub-items.
  /// </summary>
  private static void Write(melrano.ClanList a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ClanList))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ClanList), a.GetType());
    // Clans are written in list order under header 0x0A, each with a length prefix that covers its
    // member sub-items as well.
    if (a.clan != null)
    {
      using (List<melrano.ClanInfor>.Enumerator enumerator = a.clan.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ClanInfor current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // The ClanInfor Write opens its own sub-items for each member inside this one, so those
          // member tokens are closed before this entry's EndSubItem runs.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ClanList. Each ClanInfor is decoded inside its own length limit, so a short or damaged
  /// entry cannot read past its declared size.
  /// </summary>
  private static melrano.ClanList Read(melrano.ClanList a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      // Field 1 holds the clans. Every other number is kept as extension data on the ClanList.
      if (num == 1)
      {
        if (a == null) {
          melrano.ClanList next = new melrano.ClanList();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.ClanInfor> list = a.clan;
        if (list == null) {
          list = new List<melrano.ClanInfor>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // The nested Read also decodes the members of this ClanInfor, inside the limits it opens
          // for each of them.
          melrano.ClanInfor next1 = PbMethodSerializer.Read((melrano.ClanInfor) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ClanList next = new melrano.ClanList();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ClanList next = new melrano.ClanList();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ClanMember: scalar fields 1 and 3 to 7 are skipped at zero, name is skipped when
  /// empty, and isNew is written only when true.
  /// </summary>
  private static void Write(melrano.ClanMember a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ClanMember))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ClanMember), a.GetType());
    {
      int val = a.id;
      if (val != 0)
      {
        // id uses header 0x08. An id of 9 is written as 08 09.
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.name != null && a.name != "")
    {
      // name is field 2, header 0x12, and is skipped when null or empty.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.name, b);
    }
    {
      int val = a.trophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        // trophy is field 3, header 0x18. warPoint below is field 4, header 0x20.
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.warPoint;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        // level is field 5, header 0x28. A level of 30 is written as 28 1E.
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.receiveTroop;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        // receiveTroop is field 6, header 0x30, and sendTroop below is field 7, header 0x38. Each
        // is sent only when non-zero.
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.sendTroop;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      bool val = a.isNew;
      if (val)
      {
        // A true isNew is written as 40 01, with header 8 × 8 + 0 followed by the value 1.
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteBoolean(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ClanMember. If a field appears twice, the later value replaces the earlier one.
  /// </summary>
  private static melrano.ClanMember Read(melrano.ClanMember a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // Single values overwrite. No field of ClanMember accumulates across occurrences.
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.name = str;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.warPoint = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.receiveTroop = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.sendTroop = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.ClanMember next = new melrano.ClanMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // isNew takes whatever varint arrives, so only an explicit false from another peer
          // clears it.
          a.isNew = b.ReadBoolean();
          continue;
      }
      if (a == null) {
        melrano.ClanMember next = new melrano.ClanMember();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ClanMember next = new melrano.ClanMember();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a CommonVector: field 1 is a list of 64-bit values, field 2 a list of strings, both
  /// unpacked.
  /// </summary>
  private static void Write(melrano.CommonVector a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.CommonVector))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.CommonVector), a.GetType());
    if (a.aLong != null)
    {
      // An aLong of [1, 300] is written as 08 01 08 AC 02, one header per value.
      using (List<long>.Enumerator enumerator = a.aLong.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          // Each value takes its own header byte 0x08. A value of -1 costs ten more bytes, so the
          // entry takes 11 in all.
          long current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt64(current, b);
        }
      }
    }
    if (a.aString != null)
    {
      using (List<string>.Enumerator enumerator = a.aString.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string current = enumerator.Current;
          // Each string entry uses header 0x12. Unlike single string fields, an empty string in
          // this list is written, as 12 00, and so keeps its place.
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a CommonVector. Field 1 accepts packed or unpacked 64-bit varints, and field 2 accepts
  /// repeated strings.
  /// </summary>
  private static melrano.CommonVector Read(melrano.CommonVector a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.CommonVector next = new melrano.CommonVector();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<long> longs = a.aLong;
          if (longs == null) {
            longs = new List<long>();
          }
          // Packed 64-bit form: for [1, 300] the bytes are 0A 03 01 AC 02.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              longs.Add(b.ReadInt64());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          // In the unpacked form, each element is a full ReadInt64 following its own 0x08 header.
          int fieldNumber1 = b.FieldNumber;
          do {
            longs.Add(b.ReadInt64());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 2:
          if (a == null) {
            melrano.CommonVector next = new melrano.CommonVector();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<string> strs = a.aString;
          if (strs == null) {
            strs = new List<string>();
          }
          // Strings have no packed form, so this case has no wire-type branch, unlike case 1.
          int fieldNumber2 = b.FieldNumber;
          do {
            // An empty string entry written by Write arrives as 12 00 and still adds an element
            // here.
            strs.Add(b.ReadString());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
      }
      if (a == null) {
        melrano.CommonVector next = new melrano.CommonVector();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.CommonVector next = new melrano.CommonVector();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a DefenseLog. Silver (field 2) and time (field 4) are 64-bit. The strings in fields 1
  /// and 3 are skipped when empty.
  /// </summary>
  private static void Write(melrano.DefenseLog a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.DefenseLog))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.DefenseLog), a.GetType());
    // screenname is field 1, header 0x0A, and is left out when null or empty.
    if (a.screenname != null && a.screenname != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.screenname, b);
    }
    {
      // silver is a long here, written under header 0x10 with WriteInt64. A silver of
      // 5,000,000,000 takes five value bytes.
      long val = a.silver;
      if (val != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    if (a.message != null && a.message != "")
    {
      // message is field 3, header 0x1A, length-prefixed UTF-8.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.message, b);
    }
    {
      long val = a.time;
      if (val != 0L)
      {
        // time is field 4, header 0x20, and is 64-bit like silver.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a DefenseLog. The 64-bit fields must stay ReadInt64 to match the writer.
  /// </summary>
  private static melrano.DefenseLog Read(melrano.DefenseLog a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.DefenseLog next = new melrano.DefenseLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str1 = b.ReadString();
          if (str1 != null) {
            a.screenname = str1;
          }
          continue;
        case 2:
          if (a == null) {
            melrano.DefenseLog next = new melrano.DefenseLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadInt64 keeps all 64 bits of silver, matching the writer.
          a.silver = b.ReadInt64();
          continue;
        case 3:
          if (a == null) {
            melrano.DefenseLog next = new melrano.DefenseLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.message = str2;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.DefenseLog next = new melrano.DefenseLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.time = b.ReadInt64();
          continue;
      }
      if (a == null) {
        melrano.DefenseLog next = new melrano.DefenseLog();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.DefenseLog next = new melrano.DefenseLog();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a Kingdom: two lists of ints at fields 1 and 2, then field 3 as a list of
  /// ListKingdomMember, each of which holds its own KingdomMember list.
  /// </summary>
  private static void Write(melrano.Kingdom a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.Kingdom))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.Kingdom), a.GetType());
    // A point of [10, 20] becomes 08 0A 08 14, one header per element.
    if (a.point != null)
    {
      using (List<int>.Enumerator enumerator = a.point.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // rank entries use header 0x10. A rank of 1 costs two bytes, 10 01.
    if (a.rank != null)
    {
      using (List<int>.Enumerator enumerator = a.rank.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    if (a.member != null)
    {
      using (List<melrano.ListKingdomMember>.Enumerator enumerator = a.member.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ListKingdomMember current = enumerator.Current;
          // Each group uses header 0x1A (3 × 8 + 2) and its own length prefix.
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // The ListKingdomMember Write nests one more level of sub-items, one for each
          // KingdomMember inside this group.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a Kingdom. Fields 1 and 2 accept packed or unpacked ints. Field 3 reads nested lists of
  /// members.
  /// </summary>
  private static melrano.Kingdom Read(melrano.Kingdom a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.Kingdom next = new melrano.Kingdom();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints1 = a.point;
          if (ints1 == null) {
            ints1 = new List<int>();
          }
          // A packed point of [10, 20] arrives as 0A 02 0A 14.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints1.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber1 = b.FieldNumber;
          do {
            ints1.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 2:
          if (a == null) {
            melrano.Kingdom next = new melrano.Kingdom();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints2 = a.rank;
          if (ints2 == null) {
            ints2 = new List<int>();
          }
          // A packed rank uses header 0x12, and the unpacked form uses 0x10.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints2.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ints2.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
        case 3:
          if (a == null) {
            melrano.Kingdom next = new melrano.Kingdom();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.ListKingdomMember> list = a.member;
          if (list == null) {
            list = new List<melrano.ListKingdomMember>();
          }
          // Each field 3 entry is a whole ListKingdomMember sub-item, not a single member, so a
          // kingdom holds groups of members.
          int fieldNumber3 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.ListKingdomMember next1 = PbMethodSerializer.Read((melrano.ListKingdomMember) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber3));
          continue;
      }
      if (a == null) {
        melrano.Kingdom next = new melrano.Kingdom();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.Kingdom next = new melrano.Kingdom();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a KingdomMember: ten fields, with strings at fields 2, 3 and 10 and ints elsewhere.
  /// Every one of them is skipped at zero or when empty.
  /// </summary>
  private static void Write(melrano.KingdomMember a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.KingdomMember))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.KingdomMember), a.GetType());
    {
      // userId uses header 0x08. A userId of 10000 is written as 08 90 4E.
      int val = a.userId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.username != null && a.username != "")
    {
      // username is field 2 (0x12) and screenname is field 3 (0x1A). They are separate strings,
      // each skipped when empty.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.username, b);
    }
    if (a.screenname != null && a.screenname != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.screenname, b);
    }
    {
      int val = a.rankTrophy;
      if (val != 0)
      {
        // rankTrophy is field 4, header 0x20.
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.heroId;
      if (val != 0)
      {
        // heroId is field 5, header 0x28.
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.point;
      if (val != 0)
      {
        // point is field 6, header 0x30. A point of 255 is written as 30 FF 01.
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.stealPoint;
      if (val != 0)
      {
        // stealPoint is field 7, header 0x38.
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.rankGame;
      if (val != 0)
      {
        // rankGame is field 8, header 0x40.
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      int val = a.level;
      if (val != 0)
      {
        // level is field 9, header 0x48.
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.kingdom != null && a.kingdom != "")
    {
      // kingdom is field 10, header 0x52. It is a plain string in this message, separate from the
      // Kingdom message type.
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.kingdom, b);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a KingdomMember. All int fields use the 32-bit reader, so a 64-bit value sent by another
  /// peer would be cut down to 32 bits.
  /// </summary>
  private static melrano.KingdomMember Read(melrano.KingdomMember a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // userId is read with ReadInt32, matching WriteInt32 in Write.
          a.userId = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str1 = b.ReadString();
          if (str1 != null) {
            a.username = str1;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.screenname = str2;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.rankTrophy = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroId = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.point = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.stealPoint = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.rankGame = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.KingdomMember next = new melrano.KingdomMember();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str3 = b.ReadString();
          if (str3 != null) {
            // kingdom is read as a string from field 10, matching the WriteString in Write.
            a.kingdom = str3;
          }
          continue;
      }
      if (a == null) {
        melrano.KingdomMember next = new melrano.KingdomMember();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.KingdomMember next = new melrano.KingdomMember();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListActivity: field 1 is a list of nested ActivityLog messages.
  /// </summary>
  private static void Write(melrano.ListActivity a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListActivity))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListActivity), a.GetType());
    // Each ActivityLog goes out under header 0x0A with its own length prefix.
    if (a.aLog != null)
    {
      using (List<melrano.ActivityLog>.Enumerator enumerator = a.aLog.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ActivityLog current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // The ActivityLog body, including its unpacked hero entries and its own kept unknown
          // fields, goes inside this entry's length.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListActivity. Each ActivityLog is decoded in its own length limit, starting from null.
  /// </summary>
  private static melrano.ListActivity Read(melrano.ListActivity a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null) {
          melrano.ListActivity next = new melrano.ListActivity();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.ActivityLog> list = a.aLog;
        if (list == null) {
          list = new List<melrano.ActivityLog>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // The nested Read accepts both the packed and the unpacked form of hero inside this
          // entry.
          melrano.ActivityLog next1 = PbMethodSerializer.Read((melrano.ActivityLog) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ListActivity next = new melrano.ListActivity();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ListActivity next = new melrano.ListActivity();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListKingdomMember: field 1 is a list of nested KingdomMember messages.
  /// </summary>
  private static void Write(melrano.ListKingdomMember a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListKingdomMember))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListKingdomMember), a.GetType());
    // aMember entries use header 0x0A, one sub-item each.
    if (a.aMember != null)
    {
      using (List<melrano.KingdomMember>.Enumerator enumerator = a.aMember.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.KingdomMember current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListKingdomMember. The same field number read twice in separate runs adds more
  /// members; it does not replace earlier ones.
  /// </summary>
  private static melrano.ListKingdomMember Read(melrano.ListKingdomMember a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null) {
          melrano.ListKingdomMember next = new melrano.ListKingdomMember();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.KingdomMember> list = a.aMember;
        if (list == null) {
          list = new List<melrano.KingdomMember>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // Each KingdomMember body is read inside its own length limit, starting from null.
          melrano.KingdomMember next1 = PbMethodSerializer.Read((melrano.KingdomMember) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ListKingdomMember next = new melrano.ListKingdomMember();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ListKingdomMember next = new melrano.ListKingdomMember();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListMsg: field 1 is a list of nested MsgLog messages.
  /// </summary>
  private static void Write(melrano.ListMsg a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListMsg))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListMsg), a.GetType());
    // aMsg entries use header 0x0A. Each MsgLog inside carries its 64-bit time.
    if (a.aMsg != null)
    {
      using (List<melrano.MsgLog>.Enumerator enumerator = a.aMsg.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.MsgLog current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListMsg. Every field number other than 1 is kept as extension data.
  /// </summary>
  private static melrano.ListMsg Read(melrano.ListMsg a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null) {
          melrano.ListMsg next = new melrano.ListMsg();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.MsgLog> list = a.aMsg;
        if (list == null) {
          list = new List<melrano.MsgLog>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // Each MsgLog is read from null, so entries are added in arrival order and never merged.
          melrano.MsgLog next1 = PbMethodSerializer.Read((melrano.MsgLog) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ListMsg next = new melrano.ListMsg();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ListMsg next = new melrano.ListMsg();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListTopBattle. aTop10 goes to field 1 and aTop to field 2. Both hold TopBattle, and
  /// only the field number keeps the two lists apart on the wire.
  /// </summary>
  private static void Write(melrano.ListTopBattle a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListTopBattle))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListTopBattle), a.GetType());
    // All aTop10 entries are written first, under header 0x0A.
    if (a.aTop10 != null)
    {
      using (List<melrano.TopBattle>.Enumerator enumerator = a.aTop10.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.TopBattle current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    // aTop entries follow under header 0x12 (2 × 8 + 2).
    if (a.aTop != null)
    {
      using (List<melrano.TopBattle>.Enumerator enumerator = a.aTop.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.TopBattle current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListTopBattle. Case 1 fills aTop10 and case 2 fills aTop; swapping the numbers would
  /// silently swap the lists.
  /// </summary>
  private static melrano.ListTopBattle Read(melrano.ListTopBattle a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ListTopBattle next = new melrano.ListTopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.TopBattle> list1 = a.aTop10;
          if (list1 == null) {
            list1 = new List<melrano.TopBattle>();
          }
          // A run of consecutive 0x0A entries is read in one pass. A 0x12 entry ends the run and
          // is handled by case 2.
          int fieldNumber1 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.TopBattle next1 = PbMethodSerializer.Read((melrano.TopBattle) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list1.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 2:
          if (a == null) {
            melrano.ListTopBattle next = new melrano.ListTopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.TopBattle> list2 = a.aTop;
          if (list2 == null) {
            list2 = new List<melrano.TopBattle>();
          }
          // Runs of 0x12 entries are read here. The two kinds may interleave on the wire and are
          // still told apart by their field number.
          int fieldNumber2 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.TopBattle next1 = PbMethodSerializer.Read((melrano.TopBattle) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list2.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
      }
      if (a == null) {
        melrano.ListTopBattle next = new melrano.ListTopBattle();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ListTopBattle next = new melrano.ListTopBattle();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListTopUser: field 1 is a list of ListUser, each holding its own User list and name.
  /// </summary>
  private static void Write(melrano.ListTopUser a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListTopUser))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListTopUser), a.GetType());
    // aTop here holds ListUser groups, each under header 0x0A, not TopBattle entries as in
    // ListTopBattle.
    if (a.aTop != null)
    {
      using (List<melrano.ListUser>.Enumerator enumerator = a.aTop.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.ListUser current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // Each ListUser body contains its User sub-items followed by its name.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListTopUser. Each ListUser is read within its own length limit.
  /// </summary>
  private static melrano.ListTopUser Read(melrano.ListTopUser a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null) {
          melrano.ListTopUser next = new melrano.ListTopUser();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.ListUser> list = a.aTop;
        if (list == null) {
          list = new List<melrano.ListUser>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // The nested Read decodes one ListUser, its users and its name, within the group's
          // length.
          melrano.ListUser next1 = PbMethodSerializer.Read((melrano.ListUser) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ListTopUser next = new melrano.ListTopUser();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ListTopUser next = new melrano.ListTopUser();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListTower: field 1 is a list of nested Tower messages.
  /// </summary>
  private static void Write(melrano.ListTower a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListTower))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListTower), a.GetType());
    // Each Tower goes out under header 0x0A.
    if (a.aTowr != null)
    {
      using (List<melrano.Tower>.Enumerator enumerator = a.aTowr.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.Tower current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // Each Tower body carries its attacker sub-items, so two levels of length prefixes are
          // written for every entry.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListTower. Each Tower, with its own DefenseLog list, is decoded from a fresh instance.
  /// </summary>
  private static melrano.ListTower Read(melrano.ListTower a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      if (num == 1)
      {
        if (a == null) {
          melrano.ListTower next = new melrano.ListTower();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.Tower> list = a.aTowr;
        if (list == null) {
          list = new List<melrano.Tower>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          melrano.Tower next1 = PbMethodSerializer.Read((melrano.Tower) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ListTower next = new melrano.ListTower();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ListTower next = new melrano.ListTower();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ListUser: field 1 is a list of nested User messages, and field 2 is a name that is
  /// skipped when empty.
  /// </summary>
  private static void Write(melrano.ListUser a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ListUser))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ListUser), a.GetType());
    // User entries use header 0x0A, each with a length prefix around its body.
    if (a.aUser != null)
    {
      using (List<melrano.User>.Enumerator enumerator = a.aUser.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.User current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    // name is field 2, header 0x12, and this writer puts it after all the users.
    if (a.name != null && a.name != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.name, b);
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ListUser. Users and the name can arrive in any order. A name sent more than once keeps
  /// the last value.
  /// </summary>
  private static melrano.ListUser Read(melrano.ListUser a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.ListUser next = new melrano.ListUser();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.User> list = a.aUser;
          if (list == null) {
            list = new List<melrano.User>();
          }
          // A name field between two runs of users ends this loop and goes through case 2. The
          // next run of users comes back to this case.
          int fieldNumber = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.User next1 = PbMethodSerializer.Read((melrano.User) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber));
          continue;
        case 2:
          if (a == null) {
            melrano.ListUser next = new melrano.ListUser();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.name = str;
          }
          continue;
      }
      if (a == null) {
        melrano.ListUser next = new melrano.ListUser();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.ListUser next = new melrano.ListUser();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a Login: field 1 session, field 2 a single nested User, field 3 repeated ints, field 4
  /// repeated strings.
  /// </summary>
  private static void Write(melrano.Login a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.Login))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.Login), a.GetType());
    // Only null is skipped here, not the empty string. An empty session is still written as 0A 00,
    // so the reader sees it as present.
    if (a.session != null)
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.session, b);
    }
    // A single nested message: it gets one sub-item with a length prefix, written only when user
    // is not null.
    if (a.user != null)
    {
      melrano.User val = a.user;
      // The user sub-item uses header 0x12 (2 × 8 + 2).
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, b);
      // The User Write places its fields, including the two-byte headers from field 16 on, inside
      // this single length prefix.
      PbMethodSerializer.Write(val, b);
      ProtoBuf.ProtoWriter.EndSubItem(token, b);
    }
    if (a.aHeroId != null)
    {
      using (List<int>.Enumerator enumerator = a.aHeroId.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          // aHeroId entries use header 0x18, one per element. An id of 1000 is written as 18 E8
          // 07.
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    if (a.aMsg != null)
    {
      using (List<string>.Enumerator enumerator = a.aMsg.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          string current = enumerator.Current;
          // aMsg entries use header 0x22. Empty strings in the list are still written.
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
          ProtoBuf.ProtoWriter.WriteString(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a Login. Fields 3 and 4 are read the same way as in the other repeated cases; field 2 is
  /// a single message.
  /// </summary>
  private static melrano.Login Read(melrano.Login a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.Login next = new melrano.Login();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.session = str;
          }
          continue;
        case 2:
          if (a == null) {
            melrano.Login next1 = new melrano.Login();
            ProtoBuf.ProtoReader.NoteObject(next1, b);
            a = next1;
          }
          // The existing user is passed to Read, so a second field 2 occurrence is merged into the
          // first instead of replacing it. This is the usual rule for a single embedded message.
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          melrano.User next2 = PbMethodSerializer.Read(a.user, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          // Read returns an instance in every case, so this assignment always runs.
          if (next2 != null) {
            a.user = next2;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.Login next = new melrano.Login();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints = a.aHeroId;
          if (ints == null) {
            ints = new List<int>();
          }
          // A packed aHeroId arrives with header 0x1A (3 × 8 + 2). Unpacked entries use 0x18.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken1 = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken1, b);
            continue;
          }
          int fieldNumber1 = b.FieldNumber;
          do {
            ints.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 4:
          if (a == null) {
            melrano.Login next = new melrano.Login();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<string> strs = a.aMsg;
          if (strs == null) {
            strs = new List<string>();
          }
          // aMsg strings come only in the unpacked form, one 0x22 header each.
          int fieldNumber2 = b.FieldNumber;
          do {
            strs.Add(b.ReadString());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
      }
      if (a == null) {
        melrano.Login next = new melrano.Login();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.Login next = new melrano.Login();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a MsgLog: id (field 1), message (field 2) and time (field 3, 64-bit).
  /// </summary>
  private static void Write(melrano.MsgLog a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.MsgLog))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.MsgLog), a.GetType());
    {
      // id uses header 0x08. An id of 0 is not written.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.message != null && a.message != "")
    {
      // message is field 2, header 0x12.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.message, b);
    }
    {
      long val = a.time;
      if (val != 0L)
      {
        // time is field 3, header 0x18, written with WriteInt64.
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a MsgLog. Time uses ReadInt64 to match WriteInt64 in the writer.
  /// </summary>
  private static melrano.MsgLog Read(melrano.MsgLog a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.MsgLog next = new melrano.MsgLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // id is read with ReadInt32, the same width as WriteInt32 in the writer.
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.MsgLog next = new melrano.MsgLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.message = str;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.MsgLog next = new melrano.MsgLog();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.time = b.ReadInt64();
          continue;
      }
      if (a == null) {
        melrano.MsgLog next = new melrano.MsgLog();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.MsgLog next = new melrano.MsgLog();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbGem with five int fields, each one skipped at zero.
  /// </summary>
  private static void Write(melrano.PbGem a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbGem))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbGem), a.GetType());
    {
      // id uses header 0x08. The five PbGem fields use the one-byte headers 0x08 through 0x28.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // gemId is field 2, header 0x10. A gemId of 12 is written as 10 0C.
      int val = a.gemId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // heroId is field 3, header 0x18.
      int val = a.heroId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 4, header 0x20.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // point is field 5, header 0x28.
      int val = a.point;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbGem. A value whose wire type does not match its case makes the reader throw instead
  /// of guessing.
  /// </summary>
  private static melrano.PbGem Read(melrano.PbGem a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbGem next = new melrano.PbGem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // A gem whose fields are all zero arrives as an empty body and comes back holding only
          // starting values.
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.PbGem next = new melrano.PbGem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.gemId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.PbGem next = new melrano.PbGem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroId = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.PbGem next = new melrano.PbGem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.PbGem next = new melrano.PbGem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.point = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.PbGem next = new melrano.PbGem();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbGem next = new melrano.PbGem();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbHero: scalar fields 1 to 7, then three lists of nested messages: items (8), gems
  /// (9) and kungfu (10).
  /// </summary>
  private static void Write(melrano.PbHero a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbHero))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbHero), a.GetType());
    {
      // HeroId is written even when it is 0, unlike the other scalars, so field 1 always leads the
      // message, as 08 00 for a zero id.
      int heroId = a.heroId;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
      ProtoBuf.ProtoWriter.WriteInt32(heroId, b);
    }
    {
      // position is field 2, header 0x10. A position of 5 is written as 10 05.
      int val = a.position;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // hp is field 3, header 0x18. An hp of 3600 is written as 18 90 1C.
      int val = a.hp;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // attack here is a plain int under header 0x20, unrelated to the Attack message.
      int val = a.attack;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // defense is field 5, header 0x28.
      int val = a.defense;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // anger is field 6, header 0x30.
      int val = a.anger;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // star is field 7, header 0x38. Unlike star in BattleResult, it is skipped at zero.
      int val = a.star;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // The three nested lists are written one after another. A reader may still see their fields in
    // any order, and each list is rebuilt only from its own field number.
    if (a.aItem != null)
    {
      using (List<melrano.PbItem>.Enumerator enumerator = a.aItem.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbItem current = enumerator.Current;
          // Item entries use header 0x42 (8 × 8 + 2).
          ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.aGem != null)
    {
      using (List<melrano.PbGem>.Enumerator enumerator = a.aGem.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbGem current = enumerator.Current;
          // Gem entries use header 0x4A (9 × 8 + 2).
          ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.aKungfu != null)
    {
      using (List<melrano.PbKungfu>.Enumerator enumerator = a.aKungfu.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbKungfu current = enumerator.Current;
          // Kungfu entries use header 0x52 (10 × 8 + 2).
          ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbHero. Fields 8 to 10 are lists of sub-items, each read from a fresh instance.
  /// </summary>
  private static melrano.PbHero Read(melrano.PbHero a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // This writer always sends field 1, so this case runs for every hero it wrote and sets
          // heroId even when the value is 0.
          a.heroId = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.position = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.hp = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.attack = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.defense = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.anger = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.star = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbItem> list1 = a.aItem;
          if (list1 == null) {
            list1 = new List<melrano.PbItem>();
          }
          int fieldNumber1 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            // Items are decoded one sub-item at a time from null, in arrival order.
            melrano.PbItem next1 = PbMethodSerializer.Read((melrano.PbItem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list1.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 9:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbGem> list2 = a.aGem;
          if (list2 == null) {
            list2 = new List<melrano.PbGem>();
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbGem next1 = PbMethodSerializer.Read((melrano.PbGem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list2.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
        case 10:
          if (a == null) {
            melrano.PbHero next = new melrano.PbHero();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbKungfu> list3 = a.aKungfu;
          if (list3 == null) {
            list3 = new List<melrano.PbKungfu>();
          }
          int fieldNumber3 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbKungfu next1 = PbMethodSerializer.Read((melrano.PbKungfu) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list3.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber3));
          continue;
      }
      if (a == null) {
        melrano.PbHero next = new melrano.PbHero();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbHero next = new melrano.PbHero();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbItem with seven int fields, each one skipped at zero.
  /// </summary>
  private static void Write(melrano.PbItem a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbItem))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbItem), a.GetType());
    {
      // id uses header 0x08. PbItem's seven fields use the headers 0x08 through 0x38.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // itemId is field 2, header 0x10.
      int val = a.itemId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // heroId is field 3, header 0x18.
      int val = a.heroId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 4, header 0x20.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // point is field 5, header 0x28.
      int val = a.point;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // type is field 6, header 0x30.
      int val = a.type;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // value is field 7, header 0x38. A value of 65535 is written as 38 FF FF 03.
      int val = a.value;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbItem. All fields are 32-bit varints.
  /// </summary>
  private static melrano.PbItem Read(melrano.PbItem a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.itemId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroId = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.point = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.type = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.PbItem next = new melrano.PbItem();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // value, field 7, is the last case. Field 8 and higher go to extension data.
          a.value = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.PbItem next = new melrano.PbItem();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbItem next = new melrano.PbItem();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbKungfu: id, kungfuId, heroId and level, each one skipped at zero.
  /// </summary>
  private static void Write(melrano.PbKungfu a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbKungfu))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbKungfu), a.GetType());
    {
      // id uses header 0x08.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // kungfuId is field 2, header 0x10.
      int val = a.kungfuId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // heroId is field 3, header 0x18.
      int val = a.heroId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 4, header 0x20. A level of 99 is written as 20 63.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbKungfu. Any field number above 4 is kept as extension data.
  /// </summary>
  private static melrano.PbKungfu Read(melrano.PbKungfu a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbKungfu next = new melrano.PbKungfu();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // Single values overwrite, so a repeated id keeps the last value.
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.PbKungfu next = new melrano.PbKungfu();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.kungfuId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.PbKungfu next = new melrano.PbKungfu();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.heroId = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.PbKungfu next = new melrano.PbKungfu();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.PbKungfu next = new melrano.PbKungfu();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbKungfu next = new melrano.PbKungfu();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbKungfuSoul: userId, kungfuId and number, each one skipped at zero.
  /// </summary>
  private static void Write(melrano.PbKungfuSoul a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbKungfuSoul))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbKungfuSoul), a.GetType());
    {
      // userId uses header 0x08.
      int val = a.userId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // kungfuId is field 2, header 0x10.
      int val = a.kungfuId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // number is field 3, header 0x18. A number of 128 is written as 18 80 01.
      int val = a.number;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbKungfuSoul. A message holding only zero values arrives empty and comes back as a new
  /// instance.
  /// </summary>
  private static melrano.PbKungfuSoul Read(melrano.PbKungfuSoul a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbKungfuSoul next = new melrano.PbKungfuSoul();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // userId is read with ReadInt32, matching WriteInt32.
          a.userId = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.PbKungfuSoul next = new melrano.PbKungfuSoul();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.kungfuId = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.PbKungfuSoul next = new melrano.PbKungfuSoul();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.number = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.PbKungfuSoul next = new melrano.PbKungfuSoul();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbKungfuSoul next = new melrano.PbKungfuSoul();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a PbSlot: field 1 is a single nested PbHero, and fields 2 to 4 are lists of skill, item
  /// and gem sub-items.
  /// </summary>
  private static void Write(melrano.PbSlot a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.PbSlot))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.PbSlot), a.GetType());
    // The single hero sub-item uses header 0x0A and is written only when hero is set.
    if (a.hero != null)
    {
      melrano.PbHero val = a.hero;
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
      ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, b);
      // The PbHero body, with its own item, gem and kungfu sub-items, is nested inside this one
      // length prefix.
      PbMethodSerializer.Write(val, b);
      ProtoBuf.ProtoWriter.EndSubItem(token, b);
    }
    if (a.skill != null)
    {
      using (List<melrano.PbKungfu>.Enumerator enumerator = a.skill.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbKungfu current = enumerator.Current;
          // skill entries use header 0x12 and hold PbKungfu bodies.
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.item != null)
    {
      using (List<melrano.PbItem>.Enumerator enumerator = a.item.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbItem current = enumerator.Current;
          // item entries use header 0x1A.
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.gem != null)
    {
      using (List<melrano.PbGem>.Enumerator enumerator = a.gem.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbGem current = enumerator.Current;
          // gem entries use header 0x22.
          ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a PbSlot. The hero is merged across repeated field 1 occurrences; the lists take each
  /// element as new.
  /// </summary>
  private static melrano.PbSlot Read(melrano.PbSlot a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.PbSlot next = new melrano.PbSlot();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // Passing the current hero makes a later field 1 merge into it. Its scalars and nested
          // lists are combined, not swapped for the new ones.
          melrano.PbHero hero = a.hero;
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          melrano.PbHero next1 = PbMethodSerializer.Read(hero, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          melrano.PbHero hero1 = next1;
          // Read returns an instance in every case, so hero is set after any field 1.
          if (hero1 != null) {
            a.hero = hero1;
          }
          continue;
        case 2:
          if (a == null) {
            melrano.PbSlot next = new melrano.PbSlot();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbKungfu> list1 = a.skill;
          if (list1 == null) {
            list1 = new List<melrano.PbKungfu>();
          }
          // Each skill sub-item is read from null, unlike the hero in case 1.
          int fieldNumber1 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken1 = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbKungfu next2 = PbMethodSerializer.Read((melrano.PbKungfu) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken1, b);
            list1.Add(next2);
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 3:
          if (a == null) {
            melrano.PbSlot next = new melrano.PbSlot();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbItem> list2 = a.item;
          if (list2 == null) {
            list2 = new List<melrano.PbItem>();
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken1 = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbItem next2 = PbMethodSerializer.Read((melrano.PbItem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken1, b);
            list2.Add(next2);
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
        case 4:
          if (a == null) {
            melrano.PbSlot next = new melrano.PbSlot();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbGem> list3 = a.gem;
          if (list3 == null) {
            list3 = new List<melrano.PbGem>();
          }
          int fieldNumber3 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken1 = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbGem next2 = PbMethodSerializer.Read((melrano.PbGem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken1, b);
            list3.Add(next2);
          }
          while (b.TryReadFieldHeader(fieldNumber3));
          continue;
      }
      if (a == null) {
        melrano.PbSlot next = new melrano.PbSlot();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.PbSlot next = new melrano.PbSlot();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a RequestData: field 1 session, skipped when null or empty; field 2 a single Action;
  /// field 3 a list of Action.
  /// </summary>
  private static void Write(melrano.RequestData a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.RequestData))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.RequestData), a.GetType());
    // Unlike Login, an empty session is left out here, so an empty session cannot be told apart
    // from no session.
    if (a.session != null && a.session != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.session, b);
    }
    // A single Action sub-item. Its data bytes are written in full inside the length prefix.
    if (a.action != null)
    {
      melrano.Action val = a.action;
      // The single action uses header 0x12. The newAction entries below use 0x1A.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(val, b);
      PbMethodSerializer.Write(val, b);
      ProtoBuf.ProtoWriter.EndSubItem(token, b);
    }
    if (a.newAction != null)
    {
      using (List<melrano.Action>.Enumerator enumerator = a.newAction.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.Action current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          // Each Action body, with its actionId and data, goes inside its own length prefix.
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a RequestData. Field 2 merges into any existing action; field 3 adds separate Action
  /// entries.
  /// </summary>
  private static melrano.RequestData Read(melrano.RequestData a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.RequestData next = new melrano.RequestData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.session = str;
          }
          continue;
        case 2:
          if (a == null) {
            melrano.RequestData next1 = new melrano.RequestData();
            ProtoBuf.ProtoReader.NoteObject(next1, b);
            a = next1;
          }
          // Merging matters for the data bytes: a second field 2 appends its bytes to the first
          // action's data instead of replacing them.
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          melrano.Action next2 = PbMethodSerializer.Read(a.action, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          if (next2 != null) {
            a.action = next2;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.RequestData next = new melrano.RequestData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.Action> list = a.newAction;
          if (list == null) {
            list = new List<melrano.Action>();
          }
          int fieldNumber = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken1 = ProtoBuf.ProtoReader.StartSubItem(b);
            // newAction entries start from null, so their data bytes never join those of an
            // earlier entry.
            melrano.Action next1 = PbMethodSerializer.Read((melrano.Action) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken1, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber));
          continue;
      }
      if (a == null) {
        melrano.RequestData next = new melrano.RequestData();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.RequestData next = new melrano.RequestData();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a ResponseData. Its only known field is number 2, a list of Action. Number 1 is neither
  /// written nor read here.
  /// </summary>
  private static void Write(melrano.ResponseData a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.ResponseData))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.ResponseData), a.GetType());
    if (a.aAction != null)
    {
      using (List<melrano.Action>.Enumerator enumerator = a.aAction.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.Action current = enumerator.Current;
          // Each Action goes out under header 0x12 (2 × 8 + 2).
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a ResponseData. Only field 2 is decoded; field 1, if present, falls into the extension
  /// data branch with every other number.
  /// </summary>
  private static melrano.ResponseData Read(melrano.ResponseData a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      // A field 1 entry, header 0x0A, takes the else branch and is kept as extension data.
      if (num == 2)
      {
        if (a == null) {
          melrano.ResponseData next = new melrano.ResponseData();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        List<melrano.Action> list = a.aAction;
        if (list == null) {
          list = new List<melrano.Action>();
        }
        int fieldNumber = b.FieldNumber;
        do {
          ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
          // Each Action entry is read from null, so the data of one entry is never appended to
          // another.
          melrano.Action next1 = PbMethodSerializer.Read((melrano.Action) null, b);
          ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
          list.Add(next1);
        }
        while (b.TryReadFieldHeader(fieldNumber));
      }
      else
      {
        if (a == null) {
          melrano.ResponseData next = new melrano.ResponseData();
          ProtoBuf.ProtoReader.NoteObject(next, b);
          a = next;
        }
        b.AppendExtensionData(a);
      }
    }
    if (a == null) {
      melrano.ResponseData next = new melrano.ResponseData();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a TopBattle: userId, screenname, rank, level, trophy and stealTrophy, each skipped at
  /// zero or when empty.
  /// </summary>
  private static void Write(melrano.TopBattle a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.TopBattle))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.TopBattle), a.GetType());
    {
      // userId uses header 0x08.
      int val = a.userId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.screenname != null && a.screenname != "")
    {
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      // screenname is field 2, header 0x12.
      ProtoBuf.ProtoWriter.WriteString(a.screenname, b);
    }
    {
      // rank is field 3, header 0x18. A rank of 1 is written as 18 01.
      int val = a.rank;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 4, header 0x20.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // trophy is field 5, header 0x28.
      int val = a.trophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // stealTrophy is field 6, header 0x30.
      int val = a.stealTrophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a TopBattle. Field 2 is the only string; all other fields are 32-bit varints.
  /// </summary>
  private static melrano.TopBattle Read(melrano.TopBattle a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // userId is read with ReadInt32. A later occurrence overwrites an earlier one.
          a.userId = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.screenname = str;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.rank = b.ReadInt32();
          continue;
        case 4:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.TopBattle next = new melrano.TopBattle();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.stealTrophy = b.ReadInt32();
          continue;
      }
      if (a == null) {
        melrano.TopBattle next = new melrano.TopBattle();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.TopBattle next = new melrano.TopBattle();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a Tower: scalars in fields 1 to 6, with silver (5) 64-bit, then field 7 as a list of
  /// nested DefenseLog.
  /// </summary>
  private static void Write(melrano.Tower a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.Tower))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.Tower), a.GetType());
    {
      // id uses header 0x08.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // type is field 2, header 0x10.
      int val = a.type;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.username != null && a.username != "")
    {
      // username is field 3, header 0x1A.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.username, b);
    }
    {
      // level is field 4, header 0x20.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // silver is a long under header 0x28, so values beyond the int range keep all their bits.
      long val = a.silver;
      if (val != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    {
      // countdown is field 6, header 0x30. A countdown of 60 is written as 30 3C.
      int val = a.countdown;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // The attacker entries are sub-items, so each one has its own length prefix around its 64-bit
    // silver and time.
    if (a.attacker != null)
    {
      using (List<melrano.DefenseLog>.Enumerator enumerator = a.attacker.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.DefenseLog current = enumerator.Current;
          // attacker entries use header 0x3A (7 × 8 + 2).
          ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a Tower. Silver uses ReadInt64; the other scalars are 32-bit.
  /// </summary>
  private static melrano.Tower Read(melrano.Tower a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.type = b.ReadInt32();
          continue;
        case 3:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.username = str;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.silver = b.ReadInt64();
          continue;
        case 6:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.countdown = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.Tower next = new melrano.Tower();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.DefenseLog> list = a.attacker;
          if (list == null) {
            list = new List<melrano.DefenseLog>();
          }
          int fieldNumber = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            // Each DefenseLog is read from null, inside its own length limit.
            melrano.DefenseLog next1 = PbMethodSerializer.Read((melrano.DefenseLog) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber));
          continue;
      }
      if (a == null) {
        melrano.Tower next = new melrano.Tower();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.Tower next = new melrano.Tower();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a User with 21 fields. Silver (field 5) is 64-bit, and fields 20 and 21 are lists of
  /// ints written unpacked.
  /// </summary>
  private static void Write(melrano.User a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.User))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.User), a.GetType());
    {
      // id uses header 0x08.
      int val = a.id;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.username != null && a.username != "")
    {
      // username is field 2, header 0x12.
      ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.username, b);
    }
    if (a.screenname != null && a.screenname != "")
    {
      // screenname is field 3, header 0x1A.
      ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.screenname, b);
    }
    {
      // gold is an int under header 0x20, while silver below is 64-bit.
      int val = a.gold;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // silver is a long under header 0x28, written with WriteInt64.
      long val = a.silver;
      if (val != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    {
      // strength is field 6, header 0x30.
      int val = a.strength;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // trophy is field 7, header 0x38.
      int val = a.trophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // hornor is field 8, header 0x40.
      int val = a.hornor;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // exp is field 9, header 0x48.
      int val = a.exp;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 10, header 0x50.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // currentMap is field 11, header 0x58.
      int val = a.currentMap;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // strCountdown is field 12, header 0x60.
      int val = a.strCountdown;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // shieldCountdown is field 13, header 0x68.
      int val = a.shieldCountdown;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // clanId is field 14, header 0x70.
      int val = a.clanId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.clanName != null && a.clanName != "")
    {
      // clanName is field 15, header 0x7A (15 × 8 + 2). It is the last field in User whose header
      // fits in one byte.
      ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.clanName, b);
    }
    {
      // From field 16 on, a header no longer fits in one byte: 16 × 8 = 128 encodes as 80 01. A
      // 21-element rank list therefore spends 42 bytes on headers alone.
      int val = a.firstHeroId;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // bonusNumber is field 17, with the two-byte header 88 01 (17 × 8 = 136).
      int val = a.bonusNumber;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // msgNumber is field 18, header 90 01 (144).
      int val = a.msgNumber;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // achieveNumber is field 19, header 98 01 (152).
      int val = a.achieveNumber;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    // Each rank entry repeats the two-byte header A0 01 (20 × 8 = 160); 150 entries take 300
    // header bytes. The packed form that Read also accepts would need a single header and length.
    if (a.rank != null)
    {
      using (List<int>.Enumerator enumerator = a.rank.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    // teamUpgrade entries use the two-byte header A8 01 (21 × 8 = 168), one per element.
    if (a.teamUpgrade != null)
    {
      using (List<int>.Enumerator enumerator = a.teamUpgrade.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a User. Fields 20 and 21 accept packed or unpacked ints. All other fields are single
  /// values, where the last occurrence wins.
  /// </summary>
  private static melrano.User Read(melrano.User a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // id is read with ReadInt32. A later occurrence overwrites an earlier one.
          a.id = b.ReadInt32();
          continue;
        case 2:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str1 = b.ReadString();
          if (str1 != null) {
            a.username = str1;
          }
          continue;
        case 3:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str2 = b.ReadString();
          if (str2 != null) {
            a.screenname = str2;
          }
          continue;
        case 4:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.gold = b.ReadInt32();
          continue;
        case 5:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // silver is read with ReadInt64, matching WriteInt64.
          a.silver = b.ReadInt64();
          continue;
        case 6:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.strength = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.hornor = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.exp = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 11:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.currentMap = b.ReadInt32();
          continue;
        case 12:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.strCountdown = b.ReadInt32();
          continue;
        case 13:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.shieldCountdown = b.ReadInt32();
          continue;
        case 14:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.clanId = b.ReadInt32();
          continue;
        case 15:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str3 = b.ReadString();
          if (str3 != null) {
            a.clanName = str3;
          }
          continue;
        case 16:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // ReadFieldHeader reads the two-byte header 80 01 as field 16 with the varint wire type,
          // so this case works the same way as the one-byte ones.
          a.firstHeroId = b.ReadInt32();
          continue;
        case 17:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.bonusNumber = b.ReadInt32();
          continue;
        case 18:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.msgNumber = b.ReadInt32();
          continue;
        case 19:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.achieveNumber = b.ReadInt32();
          continue;
        case 20:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints1 = a.rank;
          if (ints1 == null) {
            ints1 = new List<int>();
          }
          // Packed rank list: header A2 01, then the length, then bare varints until the length is
          // used up.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints1.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber1 = b.FieldNumber;
          do {
            ints1.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 21:
          if (a == null) {
            melrano.User next = new melrano.User();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints2 = a.teamUpgrade;
          if (ints2 == null) {
            ints2 = new List<int>();
          }
          // A packed teamUpgrade arrives as AA 01 (21 × 8 + 2 = 170), followed by the length.
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints2.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ints2.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
      }
      if (a == null) {
        melrano.User next = new melrano.User();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.User next = new melrano.User();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Writes a UserData: lists of hero, item and gem sub-items in fields 1 to 3, scalars in 4 to 10,
  /// kungfu lists in 11 and 12, and repeated ints in 13.
  /// </summary>
  private static void Write(melrano.UserData a, ProtoBuf.ProtoWriter b)
  {
    if (a.GetType() != typeof(melrano.UserData))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(melrano.UserData), a.GetType());
    // Hero entries use header 0x0A.
    if (a.aHero != null)
    {
      using (List<melrano.PbHero>.Enumerator enumerator = a.aHero.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbHero current = enumerator.Current;
          ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.aItem != null)
    {
      using (List<melrano.PbItem>.Enumerator enumerator = a.aItem.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbItem current = enumerator.Current;
          // Item entries use header 0x12.
          ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.aGem != null)
    {
      using (List<melrano.PbGem>.Enumerator enumerator = a.aGem.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbGem current = enumerator.Current;
          // Gem entries use header 0x1A.
          ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    {
      // silver is a long under header 0x20.
      long val = a.silver;
      if (val != 0L)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt64(val, b);
      }
    }
    {
      // gold is field 5, header 0x28.
      int val = a.gold;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // trophy is field 6, header 0x30.
      int val = a.trophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // hornor is field 7, header 0x38.
      int val = a.hornor;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // rankTrophy is field 8, header 0x40.
      int val = a.rankTrophy;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    {
      // level is field 9, header 0x48.
      int val = a.level;
      if (val != 0)
      {
        ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, b);
        ProtoBuf.ProtoWriter.WriteInt32(val, b);
      }
    }
    if (a.name != null && a.name != "")
    {
      // name is field 10, header 0x52.
      ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, b);
      ProtoBuf.ProtoWriter.WriteString(a.name, b);
    }
    if (a.aKungfu != null)
    {
      using (List<melrano.PbKungfu>.Enumerator enumerator = a.aKungfu.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbKungfu current = enumerator.Current;
          // Kungfu entries use header 0x5A.
          ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.aKungfuSoul != null)
    {
      using (List<melrano.PbKungfuSoul>.Enumerator enumerator = a.aKungfuSoul.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          melrano.PbKungfuSoul current = enumerator.Current;
          // KungfuSoul entries use header 0x62.
          ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, b);
          ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(current, b);
          PbMethodSerializer.Write(current, b);
          ProtoBuf.ProtoWriter.EndSubItem(token, b);
        }
      }
    }
    if (a.teamUpgrade != null)
    {
      using (List<int>.Enumerator enumerator = a.teamUpgrade.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int current = enumerator.Current;
          // teamUpgrade is field 13 here, header 0x68, while the same member name in User is field
          // 21.
          ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, b);
          ProtoBuf.ProtoWriter.WriteInt32(current, b);
        }
      }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(a, b);
  }

  /// <summary>
  /// Reads a UserData. Nested lists are read one sub-item at a time. Field 13 accepts packed or
  /// unpacked ints.
  /// </summary>
  private static melrano.UserData Read(melrano.UserData a, ProtoBuf.ProtoReader b)
  {
    int num;
    while ((num = b.ReadFieldHeader()) > 0)
    {
      switch (num)
      {
        case 1:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbHero> list1 = a.aHero;
          if (list1 == null) {
            list1 = new List<melrano.PbHero>();
          }
          int fieldNumber1 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            // Each hero is decoded from null, together with its nested item, gem and kungfu lists.
            melrano.PbHero next1 = PbMethodSerializer.Read((melrano.PbHero) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list1.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber1));
          continue;
        case 2:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbItem> list2 = a.aItem;
          if (list2 == null) {
            list2 = new List<melrano.PbItem>();
          }
          int fieldNumber2 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbItem next1 = PbMethodSerializer.Read((melrano.PbItem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list2.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber2));
          continue;
        case 3:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbGem> list3 = a.aGem;
          if (list3 == null) {
            list3 = new List<melrano.PbGem>();
          }
          int fieldNumber3 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbGem next1 = PbMethodSerializer.Read((melrano.PbGem) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list3.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber3));
          continue;
        case 4:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          // silver is read with ReadInt64, matching the writer.
          a.silver = b.ReadInt64();
          continue;
        case 5:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.gold = b.ReadInt32();
          continue;
        case 6:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.trophy = b.ReadInt32();
          continue;
        case 7:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.hornor = b.ReadInt32();
          continue;
        case 8:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.rankTrophy = b.ReadInt32();
          continue;
        case 9:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          a.level = b.ReadInt32();
          continue;
        case 10:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          string str = b.ReadString();
          if (str != null) {
            a.name = str;
          }
          continue;
        case 11:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbKungfu> list4 = a.aKungfu;
          if (list4 == null) {
            list4 = new List<melrano.PbKungfu>();
          }
          int fieldNumber4 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbKungfu next1 = PbMethodSerializer.Read((melrano.PbKungfu) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list4.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber4));
          continue;
        case 12:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<melrano.PbKungfuSoul> list5 = a.aKungfuSoul;
          if (list5 == null) {
            list5 = new List<melrano.PbKungfuSoul>();
          }
          int fieldNumber5 = b.FieldNumber;
          do {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            melrano.PbKungfuSoul next1 = PbMethodSerializer.Read((melrano.PbKungfuSoul) null, b);
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            list5.Add(next1);
          }
          while (b.TryReadFieldHeader(fieldNumber5));
          continue;
        case 13:
          if (a == null) {
            melrano.UserData next = new melrano.UserData();
            ProtoBuf.ProtoReader.NoteObject(next, b);
            a = next;
          }
          List<int> ints = a.teamUpgrade;
          if (ints == null) {
            ints = new List<int>();
          }
          // A packed teamUpgrade arrives with header 0x6A (13 × 8 + 2).
          if (b.WireType == ProtoBuf.WireType.String) {
            ProtoBuf.SubItemToken valueToken = ProtoBuf.ProtoReader.StartSubItem(b);
            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, b))
              ints.Add(b.ReadInt32());
            ProtoBuf.ProtoReader.EndSubItem(valueToken, b);
            continue;
          }
          int fieldNumber6 = b.FieldNumber;
          do {
            ints.Add(b.ReadInt32());
          }
          while (b.TryReadFieldHeader(fieldNumber6));
          continue;
      }
      if (a == null) {
        melrano.UserData next = new melrano.UserData();
        ProtoBuf.ProtoReader.NoteObject(next, b);
        a = next;
      }
      b.AppendExtensionData(a);
    }
    if (a == null) {
      melrano.UserData next = new melrano.UserData();
      ProtoBuf.ProtoReader.NoteObject(next, b);
      a = next;
    }
    return a;
  }

  /// <summary>
  /// Maps a runtime type to its key. -1 tells the base model the type is not handled here; subtypes
  /// of registered types are not found, because the lookup matches exact types only.
  /// </summary>
  protected override int GetKeyImpl(System.Type type)
  {
    int num;
    // For typeof(melrano.Login) this returns 20. For a type outside the table, including a class
    // derived from Login, it returns -1.
    return PbMethodSerializer.knownTypes.TryGetValue(type, out num) ? num : -1;
  }

  /// <summary>
  /// Dispatches on the key from GetKeyImpl. A null value means a new object is built; a non-null
  /// one receives the incoming fields. A value of another type than the key names throws on the
  /// cast.
  /// </summary>
  protected override object Deserialize(
    int key,
    object value,
    ProtoBuf.ProtoReader source)
  {
    object obj;
    // Each case casts value to the keyed type and calls the Read overload chosen by that static
    // type.
    switch (key)
    {
      case 0:
        // A null value passes the cast for any reference type, so a null value reaches Read and a
        // new Action is built.
        obj = PbMethodSerializer.Read((melrano.Action) value, source);
        break;
      case 1:
        obj = PbMethodSerializer.Read((melrano.ActivityLog) value, source);
        break;
      case 2:
        obj = PbMethodSerializer.Read((melrano.Attack) value, source);
        break;
      case 3:
        obj = PbMethodSerializer.Read((melrano.BattleResult) value, source);
        break;
      case 4:
        obj = PbMethodSerializer.Read((melrano.ChatHistory) value, source);
        break;
      case 5:
        obj = PbMethodSerializer.Read((melrano.ChatMsg) value, source);
        break;
      case 6:
        obj = PbMethodSerializer.Read((melrano.ClanInfor) value, source);
        break;
      case 7:
        obj = PbMethodSerializer.Read((melrano.ClanList) value, source);
        break;
      case 8:
        obj = PbMethodSerializer.Read((melrano.ClanMember) value, source);
        break;
      case 9:
        obj = PbMethodSerializer.Read((melrano.CommonVector) value, source);
        break;
      case 10:
        obj = PbMethodSerializer.Read((melrano.DefenseLog) value, source);
        break;
      case 11:
        obj = PbMethodSerializer.Read((melrano.Kingdom) value, source);
        break;
      case 12:
        obj = PbMethodSerializer.Read((melrano.KingdomMember) value, source);
        break;
      case 13:
        obj = PbMethodSerializer.Read((melrano.ListActivity) value, source);
        break;
      case 14:
        obj = PbMethodSerializer.Read((melrano.ListKingdomMember) value, source);
        break;
      case 15:
        obj = PbMethodSerializer.Read((melrano.ListMsg) value, source);
        break;
      case 16:
        obj = PbMethodSerializer.Read((melrano.ListTopBattle) value, source);
        break;
      case 17:
        obj = PbMethodSerializer.Read((melrano.ListTopUser) value, source);
        break;
      case 18:
        obj = PbMethodSerializer.Read((melrano.ListTower) value, source);
        break;
      case 19:
        obj = PbMethodSerializer.Read((melrano.ListUser) value, source);
        break;
      case 20:
        // Key 20 reads a Login, which includes its nested User sub-item and that User's own lists.
        obj = PbMethodSerializer.Read((melrano.Login) value, source);
        break;
      case 21:
        obj = PbMethodSerializer.Read((melrano.MsgLog) value, source);
        break;
      case 22:
        obj = PbMethodSerializer.Read((melrano.PbGem) value, source);
        break;
      case 23:
        obj = PbMethodSerializer.Read((melrano.PbHero) value, source);
        break;
      case 24:
        obj = PbMethodSerializer.Read((melrano.PbItem) value, source);
        break;
      case 25:
        obj = PbMethodSerializer.Read((melrano.PbKungfu) value, source);
        break;
      case 26:
        obj = PbMethodSerializer.Read((melrano.PbKungfuSoul) value, source);
        break;
      case 27:
        obj = PbMethodSerializer.Read((melrano.PbSlot) value, source);
        break;
      case 28:
        obj = PbMethodSerializer.Read((melrano.RequestData) value, source);
        break;
      case 29:
        obj = PbMethodSerializer.Read((melrano.ResponseData) value, source);
        break;
      case 30:
        obj = PbMethodSerializer.Read((melrano.TopBattle) value, source);
        break;
      case 31:
        obj = PbMethodSerializer.Read((melrano.Tower) value, source);
        break;
      case 32:
        obj = PbMethodSerializer.Read((melrano.User) value, source);
        break;
      case 33:
        obj = PbMethodSerializer.Read((melrano.UserData) value, source);
        break;
      // An unknown key reads nothing and returns null, leaving the stream where it was.
      default:
        obj = null;
        break;
    }
    // For a passed-in instance this is the same reference, and for null it is the new object built
    // by Read.
    return obj;
  }

  /// <summary>
  /// Dispatches on the key from GetKeyImpl. The value must be of exactly the keyed type, both for
  /// the cast and for the subtype check inside Write.
  /// </summary>
  protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest)
  {
    // Each case forwards to the Write overload that the cast's static type selects, so the key
    // alone decides which field layout is used.
    switch (key)
    {
      case 0:
        // Key 0 writes an Action, ending with any kept extension data.
        PbMethodSerializer.Write((melrano.Action) value, dest);
        break;
      case 1:
        PbMethodSerializer.Write((melrano.ActivityLog) value, dest);
        break;
      case 2:
        PbMethodSerializer.Write((melrano.Attack) value, dest);
        break;
      case 3:
        PbMethodSerializer.Write((melrano.BattleResult) value, dest);
        break;
      case 4:
        PbMethodSerializer.Write((melrano.ChatHistory) value, dest);
        break;
      case 5:
        PbMethodSerializer.Write((melrano.ChatMsg) value, dest);
        break;
      case 6:
        PbMethodSerializer.Write((melrano.ClanInfor) value, dest);
        break;
      case 7:
        PbMethodSerializer.Write((melrano.ClanList) value, dest);
        break;
      case 8:
        PbMethodSerializer.Write((melrano.ClanMember) value, dest);
        break;
      case 9:
        PbMethodSerializer.Write((melrano.CommonVector) value, dest);
        break;
      case 10:
        PbMethodSerializer.Write((melrano.DefenseLog) value, dest);
        break;
      case 11:
        PbMethodSerializer.Write((melrano.Kingdom) value, dest);
        break;
      case 12:
        PbMethodSerializer.Write((melrano.KingdomMember) value, dest);
        break;
      case 13:
        PbMethodSerializer.Write((melrano.ListActivity) value, dest);
        break;
      case 14:
        PbMethodSerializer.Write((melrano.ListKingdomMember) value, dest);
        break;
      case 15:
        PbMethodSerializer.Write((melrano.ListMsg) value, dest);
        break;
      case 16:
        PbMethodSerializer.Write((melrano.ListTopBattle) value, dest);
        break;
      case 17:
        PbMethodSerializer.Write((melrano.ListTopUser) value, dest);
        break;
      case 18:
        PbMethodSerializer.Write((melrano.ListTower) value, dest);
        break;
      case 19:
        PbMethodSerializer.Write((melrano.ListUser) value, dest);
        break;
      case 20:
        PbMethodSerializer.Write((melrano.Login) value, dest);
        break;
      case 21:
        PbMethodSerializer.Write((melrano.MsgLog) value, dest);
        break;
      case 22:
        PbMethodSerializer.Write((melrano.PbGem) value, dest);
        break;
      case 23:
        PbMethodSerializer.Write((melrano.PbHero) value, dest);
        break;
      case 24:
        PbMethodSerializer.Write((melrano.PbItem) value, dest);
        break;
      case 25:
        PbMethodSerializer.Write((melrano.PbKungfu) value, dest);
        break;
      case 26:
        PbMethodSerializer.Write((melrano.PbKungfuSoul) value, dest);
        break;
      case 27:
        PbMethodSerializer.Write((melrano.PbSlot) value, dest);
        break;
      case 28:
        PbMethodSerializer.Write((melrano.RequestData) value, dest);
        break;
      case 29:
        PbMethodSerializer.Write((melrano.ResponseData) value, dest);
        break;
      case 30:
        PbMethodSerializer.Write((melrano.TopBattle) value, dest);
        break;
      case 31:
        PbMethodSerializer.Write((melrano.Tower) value, dest);
        break;
      case 32:
        PbMethodSerializer.Write((melrano.User) value, dest);
        break;
      case 33:
        // Key 33 writes a UserData, whose nested heroes, items and gems recurse through their own
        // overloads.
        PbMethodSerializer.Write((melrano.UserData) value, dest);
        break;
      // An unknown key writes nothing and throws nothing, so a wrong key shows up only as a
      // missing message.
      default:
        break;
    }
  }
}
