/*
 * Converts a StatProfile to and from the protobuf wire format by hand, as a protobuf-net TypeModel
 * that knows only that one class. A caller passes a type to GetKeyImpl to get a key, then passes
 * that key to Serialize or Deserialize, which send key 0 to the private Write or Read method.
 * Write emits each member under a fixed field number, from 2 to 73 with 30 left out, and omits
 * null strings and zero ints. Read walks the incoming field headers in whatever order they arrive.
 * It fills either the instance it was given or one it creates on demand, and skips numbers it does
 * not know.
 */
using System;
using ProtoBuf.Meta;
/// <summary>
/// Sealed model whose whole type table is the knownTypes array, so a StatProfile's key is its
/// position there and every other type gets no branch in Serialize or Deserialize.
/// </summary>
public sealed class MySerializer : TypeModel {
    /// <summary>
    /// Holds no state of its own; all mapping data lives in the static knownTypes array, so every
    /// instance behaves the same.
    /// </summary>
    public MySerializer() {}
    /// <summary>
    /// Order here defines the keys: StatProfile at index 0 is what key 0 in Serialize and
    /// Deserialize refers to, so inserting a type before it would shift its key and break those
    /// switches.
    /// </summary>
    private static readonly System.Type[] knownTypes = {
        typeof (SerializableClasses.StatProfile)
    };
    /// <summary>
    /// Writes the members in ascending field-number order, from 2 through 73. A member at its
    /// default value is left out entirely, so an all-default profile produces an empty message.
    /// Because Read only assigns fields it actually sees, a value omitted here reads back as
    /// whatever the target object already holds.
    /// </summary>
    private static void Write(SerializableClasses.StatProfile obj, ProtoBuf.ProtoWriter dest) {
        // Exact type comparison: an instance of any subclass is rejected through
        // ThrowUnexpectedSubtype instead of being written as if it were the base class, because
        // only the base class's members are written below.
        if(obj.GetType() != typeof(SerializableClasses.StatProfile)) TypeModel.ThrowUnexpectedSubtype(typeof(SerializableClasses.StatProfile), obj.GetType());
        // A null string is omitted rather than written, so Read never sees field 2 and leaves
        // deviceID at the target object's existing value.
        if(obj.deviceID!=null) {
            // The header packs field number and wire type into one varint: (2 << 3) | 2 = 18, a
            // single byte 0x12. A length prefix and the string's UTF-8 bytes follow it.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(obj.deviceID, dest);
        }
        // Same rule as deviceID: omitted when null, so an empty string is still written (as length
        // 0) while null is not.
        if(obj.deviceName!=null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(obj.deviceName, dest);
        }
        // Zero is the skip value for every int member from here on, so a saved zero and a
        // never-set member look the same on the wire. Example: _coins = 300 gives header byte 0x20
        // ((4 << 3) | 0), then the varint 0xAC 0x02, three bytes in all.
        if(obj._coins!=default(int)) {
            // Variant is the base-128 varint wire type. WriteInt32 sign-extends negatives, so any
            // value below zero takes ten bytes, while 0 to 127 takes one.
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._coins, dest);
        }
        if(obj._wingsuit!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._wingsuit, dest);
        }
        if(obj._coinDoubler!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._coinDoubler, dest);
        }
        if(obj._magicScarf!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._magicScarf, dest);
        }
        // Fields 2 to 15 have one-byte headers because (15 << 3) | 0 = 120 still fits in seven
        // bits; everything from field 16 on needs a two-byte header.
        if(obj._helmets!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._helmets, dest);
        }
        if(obj._magnetTimerLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._magnetTimerLevel, dest);
        }
        if(obj._hoverTimerLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._hoverTimerLevel, dest);
        }
        if(obj._flipSpeedLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._flipSpeedLevel, dest);
        }
        if(obj._jumpStrengthLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._jumpStrengthLevel, dest);
        }
        if(obj._llamasSaved!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._llamasSaved, dest);
        }
        if(obj._chasmsJumped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._chasmsJumped, dest);
        }
        if(obj._bestDistance!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._bestDistance, dest);
        }
        // First member with a two-byte header: (16 << 3) | 0 = 128, which as a varint is 0x80
        // 0x01.
        if(obj._metersTravelled!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._metersTravelled, dest);
        }
        if(obj._flipsLanded!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._flipsLanded, dest);
        }
        if(obj._mostFlipsWithoutCrashing!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._mostFlipsWithoutCrashing, dest);
        }
        if(obj._mostFlipsInOneJump!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._mostFlipsInOneJump, dest);
        }
        if(obj._highestBoostLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._highestBoostLevel, dest);
        }
        if(obj._highestSpeed!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._highestSpeed, dest);
        }
        if(obj._highestJump!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._highestJump, dest);
        }
        if(obj._furthestJump!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._furthestJump, dest);
        }
        if(obj._badLandings!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._badLandings, dest);
        }
        if(obj._rocksHit!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rocksHit, dest);
        }
        // Each block is independent, so the members are written in ascending field-number order
        // and never depend on one another.
        if(obj._score!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._score, dest);
        }
        if(obj._eldersWoken!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._eldersWoken, dest);
        }
        if(obj._eldersEscaped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._eldersEscaped, dest);
        }
        if(obj._eldersEscapedWithSpeed!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._eldersEscapedWithSpeed, dest);
        }
        // The numbering jumps from 29 to 31: nothing is ever written under field 30, and Read
        // sends a field 30 found in incoming data to its default branch, which skips it.
        if(obj._timesJumped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._timesJumped, dest);
        }
        if(obj._rocksJumped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rocksJumped, dest);
        }
        if(obj._firepitsJumped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._firepitsJumped, dest);
        }
        if(obj._rocksSmashed!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rocksSmashed, dest);
        }
        if(obj._totalPlayTime!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._totalPlayTime, dest);
        }
        // The member name is spelled as declared on StatProfile; renaming it here without renaming
        // it there would not compile.
        if(obj._metersDecended!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._metersDecended, dest);
        }
        if(obj._zoneCount!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._zoneCount, dest);
        }
        if(obj._weatherCount!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._weatherCount, dest);
        }
        if(obj._dayCount!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._dayCount, dest);
        }
        if(obj._powerupsCollected!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._powerupsCollected, dest);
        }
        if(obj._bestChainScore!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(41, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._bestChainScore, dest);
        }
        if(obj._bestChainMultiplier!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(42, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._bestChainMultiplier, dest);
        }
        if(obj._bestTotalScore!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(43, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._bestTotalScore, dest);
        }
        // Flag-like members such as this one are plain ints on the wire, so any nonzero value is
        // written and read back unchanged, not collapsed to 1.
        if(obj._tutorialComplete!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(44, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._tutorialComplete, dest);
        }
        if(obj._currentGoalLevel!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(45, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._currentGoalLevel, dest);
        }
        if(obj._goal1Progress!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(46, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._goal1Progress, dest);
        }
        if(obj._goal2Progress!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(47, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._goal2Progress, dest);
        }
        if(obj._goal3Progress!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(48, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._goal3Progress, dest);
        }
        // Like every int field here, a value of zero is not written, so reading into a fresh
        // object yields zero and reading into an existing one keeps that object's prior value.
        if(obj._useGameCenter!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(49, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._useGameCenter, dest);
        }
        if(obj._superCoinsCollected!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._superCoinsCollected, dest);
        }
        if(obj._birdsSpooked!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(51, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._birdsSpooked, dest);
        }
        if(obj._icePatchesSlid!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(52, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._icePatchesSlid, dest);
        }
        if(obj._firepitsSmashed!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(53, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._firepitsSmashed, dest);
        }
        if(obj._firepitsHit!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(54, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._firepitsHit, dest);
        }
        if(obj._buntingLinesGrinded!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(55, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._buntingLinesGrinded, dest);
        }
        if(obj._roofsGrinded!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(56, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._roofsGrinded, dest);
        }
        if(obj._rocksBounced!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(57, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rocksBounced, dest);
        }
        if(obj._firepitsBounced!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(58, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._firepitsBounced, dest);
        }
        if(obj._firepitsHoveredOver!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(59, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._firepitsHoveredOver, dest);
        }
        if(obj._rocksHoveredOver!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(60, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rocksHoveredOver, dest);
        }
        if(obj._metersGrinded!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(61, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._metersGrinded, dest);
        }
        if(obj._flagsRipped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(62, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._flagsRipped, dest);
        }
        if(obj._metersFlown!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(63, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._metersFlown, dest);
        }
        if(obj._metersFlownProximity!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(64, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._metersFlownProximity, dest);
        }
        if(obj._wingsuitLoops!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(65, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._wingsuitLoops, dest);
        }
        if(obj._wingsuitArchways!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(66, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._wingsuitArchways, dest);
        }
        if(obj._chasmsFallenIn!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(67, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._chasmsFallenIn, dest);
        }
        if(obj._snowboardsStuckInSnow!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(68, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._snowboardsStuckInSnow, dest);
        }
        if(obj._lightningStrikes!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(69, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._lightningStrikes, dest);
        }
        if(obj._rampsJumped!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(70, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._rampsJumped, dest);
        }
        // Fields 71 to 73 close out the message; a new member needs a number not used here and a
        // matching case in Read, or its data is written but skipped on load.
        if(obj._savedCharacter!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(71, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._savedCharacter, dest);
        }
        if(obj._shownCharacterSelectPopup!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(72, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._shownCharacterSelectPopup, dest);
        }
        // Highest field number written: its header is (73 << 3) | 0 = 584, encoded as 0xC8 0x04.
        if(obj._goalListType!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(73, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(obj._goalListType, dest);
        }
    }
    /// <summary>
    /// Merges the incoming fields into obj when one is supplied; otherwise it creates a StatProfile
    /// on demand. Members absent from the data keep the values obj already had. When a field number
    /// repeats, each case simply assigns again, so the last occurrence wins. The result is never
    /// null.
    /// </summary>
    private static SerializableClasses.StatProfile Read(SerializableClasses.StatProfile obj, ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // ReadFieldHeader returns the next field number, and 0 once the current message's data is
        // used up, which ends the loop. Fields are handled in the order they appear, not in
        // numeric order.
        while((fieldNumber = source.ReadFieldHeader()) > 0) switch(fieldNumber) {
            // Every case repeats this lazy creation, so the object is made when the first field
            // arrives, whatever its number. NoteObject registers the new instance with the reader.
            case 2: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                // Reads the length-prefixed UTF-8 value that follows a String-typed header for
                // field 2.
                string deviceID = source.ReadString();
                // Only a non-null result replaces the member, so a null from the reader leaves the
                // existing deviceID in place.
                if(deviceID!=null) obj.deviceID = deviceID;
                break;
            case 3: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                string deviceName = source.ReadString();
                if(deviceName!=null) obj.deviceName = deviceName;
                break;
            case 4: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                // ReadInt32 decodes the varint written by WriteInt32 in Write, including the
                // ten-byte form that negative numbers take.
                obj._coins = source.ReadInt32();
                break;
            case 5: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._wingsuit = source.ReadInt32();
                break;
            case 6: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._coinDoubler = source.ReadInt32();
                break;
            case 7: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._magicScarf = source.ReadInt32();
                break;
            case 8: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._helmets = source.ReadInt32();
                break;
            case 9: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._magnetTimerLevel = source.ReadInt32();
                break;
            case 10: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._hoverTimerLevel = source.ReadInt32();
                break;
            case 11: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._flipSpeedLevel = source.ReadInt32();
                break;
            case 12: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._jumpStrengthLevel = source.ReadInt32();
                break;
            case 13: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._llamasSaved = source.ReadInt32();
                break;
            case 14: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._chasmsJumped = source.ReadInt32();
                break;
            case 15: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._bestDistance = source.ReadInt32();
                break;
            case 16: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._metersTravelled = source.ReadInt32();
                break;
            case 17: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._flipsLanded = source.ReadInt32();
                break;
            case 18: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._mostFlipsWithoutCrashing = source.ReadInt32();
                break;
            case 19: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._mostFlipsInOneJump = source.ReadInt32();
                break;
            case 20: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._highestBoostLevel = source.ReadInt32();
                break;
            case 21: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._highestSpeed = source.ReadInt32();
                break;
            case 22: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._highestJump = source.ReadInt32();
                break;
            case 23: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._furthestJump = source.ReadInt32();
                break;
            case 24: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._badLandings = source.ReadInt32();
                break;
            case 25: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rocksHit = source.ReadInt32();
                break;
            case 26: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._score = source.ReadInt32();
                break;
            case 27: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._eldersWoken = source.ReadInt32();
                break;
            case 28: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._eldersEscaped = source.ReadInt32();
                break;
            case 29: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._eldersEscapedWithSpeed = source.ReadInt32();
                break;
            // Case 31 follows 29 directly; field 30 has no case and ends up in the default branch.
            case 31: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._timesJumped = source.ReadInt32();
                break;
            case 32: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rocksJumped = source.ReadInt32();
                break;
            case 33: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._firepitsJumped = source.ReadInt32();
                break;
            case 34: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rocksSmashed = source.ReadInt32();
                break;
            case 35: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._totalPlayTime = source.ReadInt32();
                break;
            case 36: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._metersDecended = source.ReadInt32();
                break;
            case 37: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._zoneCount = source.ReadInt32();
                break;
            case 38: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._weatherCount = source.ReadInt32();
                break;
            case 39: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._dayCount = source.ReadInt32();
                break;
            case 40: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._powerupsCollected = source.ReadInt32();
                break;
            case 41: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._bestChainScore = source.ReadInt32();
                break;
            case 42: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._bestChainMultiplier = source.ReadInt32();
                break;
            case 43: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._bestTotalScore = source.ReadInt32();
                break;
            case 44: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._tutorialComplete = source.ReadInt32();
                break;
            case 45: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._currentGoalLevel = source.ReadInt32();
                break;
            case 46: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._goal1Progress = source.ReadInt32();
                break;
            case 47: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._goal2Progress = source.ReadInt32();
                break;
            case 48: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._goal3Progress = source.ReadInt32();
                break;
            case 49: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._useGameCenter = source.ReadInt32();
                break;
            case 50: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._superCoinsCollected = source.ReadInt32();
                break;
            case 51: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._birdsSpooked = source.ReadInt32();
                break;
            case 52: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._icePatchesSlid = source.ReadInt32();
                break;
            case 53: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._firepitsSmashed = source.ReadInt32();
                break;
            case 54: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._firepitsHit = source.ReadInt32();
                break;
            case 55: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._buntingLinesGrinded = source.ReadInt32();
                break;
            case 56: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._roofsGrinded = source.ReadInt32();
                break;
            case 57: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rocksBounced = source.ReadInt32();
                break;
            case 58: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._firepitsBounced = source.ReadInt32();
                break;
            case 59: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._firepitsHoveredOver = source.ReadInt32();
                break;
            case 60: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rocksHoveredOver = source.ReadInt32();
                break;
            case 61: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._metersGrinded = source.ReadInt32();
                break;
            case 62: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._flagsRipped = source.ReadInt32();
                break;
            case 63: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._metersFlown = source.ReadInt32();
                break;
            case 64: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._metersFlownProximity = source.ReadInt32();
                break;
            case 65: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._wingsuitLoops = source.ReadInt32();
                break;
            case 66: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._wingsuitArchways = source.ReadInt32();
                break;
            case 67: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._chasmsFallenIn = source.ReadInt32();
                break;
            case 68: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._snowboardsStuckInSnow = source.ReadInt32();
                break;
            case 69: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._lightningStrikes = source.ReadInt32();
                break;
            case 70: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._rampsJumped = source.ReadInt32();
                break;
            case 71: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._savedCharacter = source.ReadInt32();
                break;
            case 72: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._shownCharacterSelectPopup = source.ReadInt32();
                break;
            case 73: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                obj._goalListType = source.ReadInt32();
                break;
            // Catches every number without a case, such as 1, 30, or anything above 73. The object
            // is still created first, so a message made only of unknown fields yields an empty
            // StatProfile, not null.
            default:
                if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                // Uses the wire type from the header just read to step over the field's bytes,
                // keeping the reader aligned for the next header.
                source.SkipField();
                break;
        }
        // Covers empty input: when the loop ends at once and no object was passed in, a default
        // StatProfile is created here, so callers always receive an instance.
        if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
        // Returns either the caller's own instance, now updated, or the newly created one, so
        // callers should use this return value rather than assume obj was filled in.
        return obj;
    }
    /// <summary>
    /// Array.IndexOf compares types by equality, giving 0 for exactly StatProfile and -1 for
    /// anything else, subclasses included.
    /// </summary>
    protected override int GetKeyImpl(System.Type type) {
        return System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// Dispatches on the key from GetKeyImpl; only key 0 has a writer, so any other key writes
    /// nothing at all.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
        switch(key) {
            // The cast throws InvalidCastException if value is not a StatProfile; a null value
            // reaches Write, where obj.GetType() throws.
            case 0: Write((SerializableClasses.StatProfile)value, dest); break;
            default: break;
        }
    }
    /// <summary>
    /// Key 0 passes value through as the instance to merge into, so a null value makes Read create
    /// a fresh object. Any other key returns value untouched and reads nothing from source.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
        switch(key) {
            case 0: return Read((SerializableClasses.StatProfile)value, source);
            default: return value;
        }
    }
}
