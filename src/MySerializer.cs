using System;
using ProtoBuf.Meta;
/// <summary>
/// This is a precompiled protobuf-net model for StatProfile. It reads and writes members directly
/// instead of reflecting over attributes at run time. The field numbers used in Write and Read
/// together define the saved format, and both methods must agree on each number and wire type.
/// </summary>
public sealed class MySerializer : TypeModel {
    /// <summary>
    /// The model keeps no state of its own, so one instance can be reused for every save and load.
    /// </summary>
    public MySerializer() {}
    /// <summary>
    /// This list of types handled by this model is indexed by GetKeyImpl. Adding an entry means
    /// adding matching cases with the same index to Serialize and Deserialize.
    /// </summary>
    private static readonly System.Type[] knownTypes = {
        typeof (SerializableClasses.StatProfile)
    };
    /// <summary>
    /// This writes every member in ascending field-number order. Field numbers 1 and 30 are never
    /// written, and the numbers are the on-disk identity of each member. Renumbering or reusing a
    /// number makes existing saves load into the wrong member, so a new member needs an unused
    /// number above 73, or 1 or 30 if old data never held them.
    /// </summary>
    private static void Write(SerializableClasses.StatProfile obj, ProtoBuf.ProtoWriter dest) {
        // Only the exact StatProfile type is written. A derived instance throws here instead of
        // being saved without its extra members, because this serializer knows no subtypes and has
        // no field numbers for them.
        if(obj.GetType() != typeof(SerializableClasses.StatProfile)) TypeModel.ThrowUnexpectedSubtype(typeof(SerializableClasses.StatProfile), obj.GetType());
        // Null strings are left out entirely, so on load the member keeps whatever the object
        // already holds instead of becoming null. An empty string is still written, as a header
        // plus a zero length.
        string tmp201 = obj.deviceID;
        if(tmp201!=null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            // The string is written as a byte length followed by its UTF-8 bytes.
            ProtoBuf.ProtoWriter.WriteString(tmp201, dest);
        }
        string tmp208 = obj.deviceName;
        if(tmp208!=null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(tmp208, dest);
        }
        // Zero is the skip value for every int member below. Writing nothing for zero keeps a
        // fresh profile small, but it also means a stored zero and a missing field cannot be told
        // apart on load.
        int tmp215 = obj._coins;
        if(tmp215!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest);
            // Int32 values are written as base-128 varints. For example, 300 takes 2 bytes and 5
            // takes 1 byte. A negative value such as -1 takes 10 bytes, because it is
            // sign-extended to 64 bits before encoding.
            ProtoBuf.ProtoWriter.WriteInt32(tmp215, dest);
        }
        int tmp222 = obj._wingsuit;
        if(tmp222!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp222, dest);
        }
        int tmp229 = obj._coinDoubler;
        if(tmp229!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp229, dest);
        }
        int tmp236 = obj._magicScarf;
        if(tmp236!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp236, dest);
        }
        int tmp243 = obj._helmets;
        if(tmp243!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp243, dest);
        }
        // Upgrade levels start at 0 and are written only once they are nonzero. A level-0 upgrade
        // therefore takes no space in the save.
        int tmp250 = obj._magnetTimerLevel;
        if(tmp250!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp250, dest);
        }
        int tmp257 = obj._hoverTimerLevel;
        if(tmp257!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp257, dest);
        }
        int tmp264 = obj._flipSpeedLevel;
        if(tmp264!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp264, dest);
        }
        int tmp271 = obj._jumpStrengthLevel;
        if(tmp271!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp271, dest);
        }
        int tmp278 = obj._llamasSaved;
        if(tmp278!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp278, dest);
        }
        int tmp285 = obj._chasmsJumped;
        if(tmp285!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp285, dest);
        }
        int tmp292 = obj._bestDistance;
        if(tmp292!=default(int)) {
            // From field 16 onward the field header itself takes 2 bytes. The header is the field
            // number shifted left by 3, combined with the wire type, so 16 becomes 16 * 8 = 128,
            // which is over the 1-byte limit of 127. Fields 2 to 15 need only 1 header byte.
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp292, dest);
        }
        int tmp299 = obj._metersTravelled;
        if(tmp299!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp299, dest);
        }
        int tmp306 = obj._flipsLanded;
        if(tmp306!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp306, dest);
        }
        int tmp313 = obj._mostFlipsWithoutCrashing;
        if(tmp313!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp313, dest);
        }
        int tmp320 = obj._mostFlipsInOneJump;
        if(tmp320!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp320, dest);
        }
        int tmp327 = obj._highestBoostLevel;
        if(tmp327!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp327, dest);
        }
        int tmp334 = obj._highestSpeed;
        if(tmp334!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp334, dest);
        }
        int tmp341 = obj._highestJump;
        if(tmp341!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp341, dest);
        }
        int tmp348 = obj._furthestJump;
        if(tmp348!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp348, dest);
        }
        int tmp355 = obj._badLandings;
        if(tmp355!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp355, dest);
        }
        int tmp362 = obj._rocksHit;
        if(tmp362!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp362, dest);
        }
        int tmp369 = obj._score;
        if(tmp369!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp369, dest);
        }
        int tmp376 = obj._eldersWoken;
        if(tmp376!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp376, dest);
        }
        int tmp383 = obj._eldersEscaped;
        if(tmp383!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp383, dest);
        }
        int tmp390 = obj._eldersEscapedWithSpeed;
        if(tmp390!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp390, dest);
        }
        // Field 30 is skipped in the numbering here. On load, data that has field 30 goes to the
        // default case and is discarded.
        int tmp397 = obj._timesJumped;
        if(tmp397!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp397, dest);
        }
        int tmp404 = obj._rocksJumped;
        if(tmp404!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp404, dest);
        }
        int tmp411 = obj._firepitsJumped;
        if(tmp411!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp411, dest);
        }
        int tmp418 = obj._rocksSmashed;
        if(tmp418!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp418, dest);
        }
        int tmp425 = obj._totalPlayTime;
        if(tmp425!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp425, dest);
        }
        int tmp432 = obj._metersDecended;
        if(tmp432!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp432, dest);
        }
        int tmp439 = obj._zoneCount;
        if(tmp439!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp439, dest);
        }
        int tmp446 = obj._weatherCount;
        if(tmp446!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp446, dest);
        }
        int tmp453 = obj._dayCount;
        if(tmp453!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp453, dest);
        }
        int tmp460 = obj._powerupsCollected;
        if(tmp460!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp460, dest);
        }
        int tmp467 = obj._bestChainScore;
        if(tmp467!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(41, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp467, dest);
        }
        int tmp474 = obj._bestChainMultiplier;
        if(tmp474!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(42, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp474, dest);
        }
        int tmp481 = obj._bestTotalScore;
        if(tmp481!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(43, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp481, dest);
        }
        // Flags such as this one are stored as ints. Zero is left out, so any nonzero value is
        // what marks the flag as set in the saved data.
        int tmp488 = obj._tutorialComplete;
        if(tmp488!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(44, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp488, dest);
        }
        int tmp495 = obj._currentGoalLevel;
        if(tmp495!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(45, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp495, dest);
        }
        int tmp502 = obj._goal1Progress;
        if(tmp502!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(46, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp502, dest);
        }
        int tmp509 = obj._goal2Progress;
        if(tmp509!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(47, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp509, dest);
        }
        int tmp516 = obj._goal3Progress;
        if(tmp516!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(48, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp516, dest);
        }
        int tmp523 = obj._useGameCenter;
        if(tmp523!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(49, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp523, dest);
        }
        int tmp530 = obj._superCoinsCollected;
        if(tmp530!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(50, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp530, dest);
        }
        int tmp537 = obj._birdsSpooked;
        if(tmp537!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(51, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp537, dest);
        }
        int tmp544 = obj._icePatchesSlid;
        if(tmp544!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(52, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp544, dest);
        }
        int tmp551 = obj._firepitsSmashed;
        if(tmp551!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(53, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp551, dest);
        }
        int tmp558 = obj._firepitsHit;
        if(tmp558!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(54, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp558, dest);
        }
        int tmp565 = obj._buntingLinesGrinded;
        if(tmp565!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(55, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp565, dest);
        }
        int tmp572 = obj._roofsGrinded;
        if(tmp572!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(56, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp572, dest);
        }
        int tmp579 = obj._rocksBounced;
        if(tmp579!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(57, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp579, dest);
        }
        int tmp586 = obj._firepitsBounced;
        if(tmp586!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(58, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp586, dest);
        }
        int tmp593 = obj._firepitsHoveredOver;
        if(tmp593!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(59, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp593, dest);
        }
        int tmp600 = obj._rocksHoveredOver;
        if(tmp600!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(60, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp600, dest);
        }
        int tmp607 = obj._metersGrinded;
        if(tmp607!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(61, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp607, dest);
        }
        int tmp614 = obj._flagsRipped;
        if(tmp614!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(62, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp614, dest);
        }
        int tmp621 = obj._metersFlown;
        if(tmp621!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(63, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp621, dest);
        }
        int tmp628 = obj._metersFlownProximity;
        if(tmp628!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(64, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp628, dest);
        }
        int tmp635 = obj._wingsuitLoops;
        if(tmp635!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(65, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp635, dest);
        }
        int tmp642 = obj._wingsuitArchways;
        if(tmp642!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(66, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp642, dest);
        }
        int tmp649 = obj._chasmsFallenIn;
        if(tmp649!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(67, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp649, dest);
        }
        int tmp656 = obj._snowboardsStuckInSnow;
        if(tmp656!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(68, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp656, dest);
        }
        int tmp663 = obj._lightningStrikes;
        if(tmp663!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(69, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp663, dest);
        }
        int tmp670 = obj._rampsJumped;
        if(tmp670!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(70, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp670, dest);
        }
        int tmp677 = obj._savedCharacter;
        if(tmp677!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(71, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp677, dest);
        }
        int tmp684 = obj._shownCharacterSelectPopup;
        if(tmp684!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(72, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp684, dest);
        }
        // This is the highest field number written, 73. Any new member should take a number above
        // it so that it cannot collide with existing saves.
        int tmp691 = obj._goalListType;
        if(tmp691!=default(int)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(73, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32(tmp691, dest);
        }
    }
    /// <summary>
    /// This decodes a StatProfile from the reader. If obj is non-null, the decoded fields are
    /// merged into that existing instance rather than a new one, so members absent from the data
    /// keep their current values. Because the writer leaves out zero counters and null texts, an
    /// absent field means "zero or null when saved". If the constructor or the passed instance
    /// holds a nonzero value, that value survives the load in place of the saved zero.
    /// </summary>
    private static SerializableClasses.StatProfile Read(SerializableClasses.StatProfile obj, ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // The loop runs until ReadFieldHeader returns 0, which marks the end of the message.
        // Fields may arrive in any order, and if a field number appears twice the later value
        // overwrites the earlier one. Any field that never appears leaves the object's member as
        // it was, either from the constructor or from the instance passed in as obj.
        while((fieldNumber = source.ReadFieldHeader()) > 0) switch(fieldNumber) {
            // The new instance is registered with the reader before any member is assigned, so the
            // reader has the object in hand for the rest of the message. The same guard is
            // repeated in every case because the profile is created lazily, on whichever field
            // comes first.
            case 2: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                string tmp701 =  source.ReadString();
                // A null result keeps the member's existing value rather than clearing it. This
                // matches the writer, which never emits a null string.
                if(tmp701!=null) obj.deviceID = tmp701;
                break;
            case 3: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                string tmp706 =  source.ReadString();
                if(tmp706!=null) obj.deviceName = tmp706;
                break;
            case 4: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp711 = source.ReadInt32();
                // ReadInt32 accepts only values that fit in 32 bits. Oversized or malformed
                // varints are left to the reader to report.
                obj._coins = tmp711;
                break;
            case 5: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp716 = source.ReadInt32();
                obj._wingsuit = tmp716;
                break;
            case 6: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp721 = source.ReadInt32();
                obj._coinDoubler = tmp721;
                break;
            case 7: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp726 = source.ReadInt32();
                obj._magicScarf = tmp726;
                break;
            case 8: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp731 = source.ReadInt32();
                obj._helmets = tmp731;
                break;
            case 9: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp736 = source.ReadInt32();
                obj._magnetTimerLevel = tmp736;
                break;
            case 10: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp741 = source.ReadInt32();
                obj._hoverTimerLevel = tmp741;
                break;
            case 11: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp746 = source.ReadInt32();
                obj._flipSpeedLevel = tmp746;
                break;
            case 12: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp751 = source.ReadInt32();
                obj._jumpStrengthLevel = tmp751;
                break;
            case 13: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp756 = source.ReadInt32();
                obj._llamasSaved = tmp756;
                break;
            case 14: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp761 = source.ReadInt32();
                obj._chasmsJumped = tmp761;
                break;
            case 15: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp766 = source.ReadInt32();
                obj._bestDistance = tmp766;
                break;
            case 16: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp771 = source.ReadInt32();
                obj._metersTravelled = tmp771;
                break;
            case 17: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp776 = source.ReadInt32();
                obj._flipsLanded = tmp776;
                break;
            case 18: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp781 = source.ReadInt32();
                obj._mostFlipsWithoutCrashing = tmp781;
                break;
            case 19: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp786 = source.ReadInt32();
                obj._mostFlipsInOneJump = tmp786;
                break;
            case 20: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp791 = source.ReadInt32();
                obj._highestBoostLevel = tmp791;
                break;
            case 21: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp796 = source.ReadInt32();
                obj._highestSpeed = tmp796;
                break;
            case 22: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp801 = source.ReadInt32();
                obj._highestJump = tmp801;
                break;
            case 23: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp806 = source.ReadInt32();
                obj._furthestJump = tmp806;
                break;
            case 24: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp811 = source.ReadInt32();
                obj._badLandings = tmp811;
                break;
            case 25: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp816 = source.ReadInt32();
                obj._rocksHit = tmp816;
                break;
            case 26: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp821 = source.ReadInt32();
                obj._score = tmp821;
                break;
            case 27: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp826 = source.ReadInt32();
                obj._eldersWoken = tmp826;
                break;
            case 28: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp831 = source.ReadInt32();
                obj._eldersEscaped = tmp831;
                break;
            case 29: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp836 = source.ReadInt32();
                obj._eldersEscapedWithSpeed = tmp836;
                break;
            case 31: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp841 = source.ReadInt32();
                obj._timesJumped = tmp841;
                break;
            case 32: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp846 = source.ReadInt32();
                obj._rocksJumped = tmp846;
                break;
            case 33: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp851 = source.ReadInt32();
                obj._firepitsJumped = tmp851;
                break;
            case 34: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp856 = source.ReadInt32();
                obj._rocksSmashed = tmp856;
                break;
            case 35: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp861 = source.ReadInt32();
                obj._totalPlayTime = tmp861;
                break;
            case 36: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp866 = source.ReadInt32();
                obj._metersDecended = tmp866;
                break;
            case 37: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp871 = source.ReadInt32();
                obj._zoneCount = tmp871;
                break;
            case 38: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp876 = source.ReadInt32();
                obj._weatherCount = tmp876;
                break;
            case 39: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp881 = source.ReadInt32();
                obj._dayCount = tmp881;
                break;
            case 40: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp886 = source.ReadInt32();
                obj._powerupsCollected = tmp886;
                break;
            case 41: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp891 = source.ReadInt32();
                obj._bestChainScore = tmp891;
                break;
            case 42: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp896 = source.ReadInt32();
                obj._bestChainMultiplier = tmp896;
                break;
            case 43: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp901 = source.ReadInt32();
                obj._bestTotalScore = tmp901;
                break;
            case 44: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp906 = source.ReadInt32();
                obj._tutorialComplete = tmp906;
                break;
            case 45: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp911 = source.ReadInt32();
                obj._currentGoalLevel = tmp911;
                break;
            case 46: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp916 = source.ReadInt32();
                obj._goal1Progress = tmp916;
                break;
            case 47: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp921 = source.ReadInt32();
                obj._goal2Progress = tmp921;
                break;
            case 48: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp926 = source.ReadInt32();
                obj._goal3Progress = tmp926;
                break;
            case 49: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp931 = source.ReadInt32();
                obj._useGameCenter = tmp931;
                break;
            case 50: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp936 = source.ReadInt32();
                obj._superCoinsCollected = tmp936;
                break;
            case 51: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp941 = source.ReadInt32();
                obj._birdsSpooked = tmp941;
                break;
            case 52: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp946 = source.ReadInt32();
                obj._icePatchesSlid = tmp946;
                break;
            case 53: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp951 = source.ReadInt32();
                obj._firepitsSmashed = tmp951;
                break;
            case 54: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp956 = source.ReadInt32();
                obj._firepitsHit = tmp956;
                break;
            case 55: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp961 = source.ReadInt32();
                obj._buntingLinesGrinded = tmp961;
                break;
            case 56: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp966 = source.ReadInt32();
                obj._roofsGrinded = tmp966;
                break;
            case 57: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp971 = source.ReadInt32();
                obj._rocksBounced = tmp971;
                break;
            case 58: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp976 = source.ReadInt32();
                obj._firepitsBounced = tmp976;
                break;
            case 59: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp981 = source.ReadInt32();
                obj._firepitsHoveredOver = tmp981;
                break;
            case 60: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp986 = source.ReadInt32();
                obj._rocksHoveredOver = tmp986;
                break;
            case 61: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp991 = source.ReadInt32();
                obj._metersGrinded = tmp991;
                break;
            case 62: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp996 = source.ReadInt32();
                obj._flagsRipped = tmp996;
                break;
            case 63: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1001 = source.ReadInt32();
                obj._metersFlown = tmp1001;
                break;
            case 64: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1006 = source.ReadInt32();
                obj._metersFlownProximity = tmp1006;
                break;
            case 65: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1011 = source.ReadInt32();
                obj._wingsuitLoops = tmp1011;
                break;
            case 66: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1016 = source.ReadInt32();
                obj._wingsuitArchways = tmp1016;
                break;
            case 67: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1021 = source.ReadInt32();
                obj._chasmsFallenIn = tmp1021;
                break;
            case 68: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1026 = source.ReadInt32();
                obj._snowboardsStuckInSnow = tmp1026;
                break;
            case 69: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1031 = source.ReadInt32();
                obj._lightningStrikes = tmp1031;
                break;
            case 70: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1036 = source.ReadInt32();
                obj._rampsJumped = tmp1036;
                break;
            case 71: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1041 = source.ReadInt32();
                obj._savedCharacter = tmp1041;
                break;
            case 72: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1046 = source.ReadInt32();
                obj._shownCharacterSelectPopup = tmp1046;
                break;
            case 73: if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                int tmp1051 = source.ReadInt32();
                obj._goalListType = tmp1051;
                break;
            // Unknown field numbers are skipped, not rejected. Data that carries extra fields,
            // including numbers 1 and 30 which nothing here reads, still loads, and the extra
            // values are dropped.
            default:
                if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
                // SkipField uses the wire type from the header to move past the unknown value.
                // This keeps the reader aligned on the next header whether the skipped value was a
                // varint, a fixed-size value or length-prefixed data.
                source.SkipField();
                break;
        }
        // This handles empty input, where the loop body never runs. The caller still gets a new,
        // default-constructed profile, never null.
        if(obj==null)ProtoBuf.ProtoReader.NoteObject(obj=new SerializableClasses.StatProfile(), source);
        return obj;
    }
    /// <summary>
    /// The key is the type's position in knownTypes, so StatProfile is key 0. A type that is not
    /// listed gives -1. The order of knownTypes must stay in step with the case labels in Serialize
    /// and Deserialize.
    /// </summary>
    protected override int GetKeyImpl(System.Type type) {
        return System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// This dispatches by key to the typed writer. For any key other than 0 it writes nothing and
    /// returns normally, so no bytes are produced for that value.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
        switch(key) {
            case 0: Write((SerializableClasses.StatProfile)value, dest); break;
            default: break;
        }
    }
    /// <summary>
    /// This dispatches by key to the typed reader and returns its result, which may be a new
    /// instance when value is null. For any key other than 0 the input value is returned untouched
    /// and nothing is consumed from source.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
        switch(key) {
            case 0: return Read((SerializableClasses.StatProfile)value, source);
            default: return value;
        }
    }
}
