/*
 * Holds one device's player statistics and upgrade levels so they can be stored with protobuf,
 * using the numbered members, and with XML, using the public fields. Each stat lives in an
 * underscore field holding only this profile's own value, beside a property of the same name whose
 * getter combines that field across the profiles in referenceProfiles and this one. Counters are
 * summed, records and levels take the maximum, and goal progress is merged by goal level. Setters
 * write only the own field, so the combined reads reflect linked profiles only after
 * referenceProfiles has been filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
using System.Xml.Serialization;

namespace SerializableClasses
{
    /// <summary>
    /// Every property is marked XmlIgnore, so XmlSerializer writes the public underscore fields and
    /// timeStamp, and protobuf writes only the members with a ProtoMember number.
    /// </summary>
    [Serializable]
    [XmlRoot("StatProfile")]
    [ProtoContract]
    public class StatProfile
    {
        /// <summary>
        /// Not written to XML, so it is empty after loading until the linked profiles are attached
        /// again.
        /// </summary>
        [XmlIgnore]
        public List<StatProfile> referenceProfiles = new List<StatProfile>();

        /// <summary>
        /// Has no ProtoMember number, so protobuf data leaves it at its default; only XML keeps it.
        /// Only the two-argument constructor sets it.
        /// </summary>
        public DateTime timeStamp;
        /// <summary>
        /// Protobuf identifies each member by its number, not by its name or position, so
        /// declarations can be reordered freely. Changing or reusing a number makes data already
        /// stored be read into the wrong field or dropped.
        /// </summary>
        [ProtoMember(2)]
        public string deviceID;
        [ProtoMember(3)]
        public string deviceName;
        [ProtoMember(4)]
        public int _coins;
        [ProtoMember(5)]
        public int _wingsuit;
        [ProtoMember(6)]
        public int _coinDoubler;
        [ProtoMember(7)]
        public int _magicScarf;
        [ProtoMember(8)]
        public int _helmets;
        [ProtoMember(9)]
        public int _magnetTimerLevel;
        /// <summary>
        /// The caps for the four timer and skill levels are plain fields with no ProtoMember number
        /// and with XmlIgnore, so neither format stores them and each new instance starts at 5.
        /// Nothing in this class compares a level with its cap; the level setters accept any value.
        /// </summary>
        [XmlIgnore]
        public int magnetTimerLevel_Max = 5;
        [ProtoMember(10)]
        public int _hoverTimerLevel;
        [XmlIgnore]
        public int hoverTimerLevel_Max = 5;
        [ProtoMember(11)]
        public int _flipSpeedLevel;
        [XmlIgnore]
        public int flipSpeedLevel_Max = 5;
        [ProtoMember(12)]
        public int _jumpStrengthLevel;
        [XmlIgnore]
        public int jumpStrengthLevel_Max = 5;

        /// <summary>
        /// Summed across linked profiles by the score property, while the best-score fields below
        /// are combined by maximum.
        /// </summary>
        [ProtoMember(26)]
        public int _score;
        //----------best combined score-----
        [ProtoMember(43)]
        public int _bestTotalScore;
        //--------best individual chain and multiplier--
        [ProtoMember(41)]
        public int _bestChainScore;
        [ProtoMember(42)]
        public int _bestChainMultiplier;
        [ProtoMember(15)]
        public int _bestDistance;
        /// <summary>
        /// Number 73 is the highest in use here; a new stat needs a number not taken by any member
        /// in this class.
        /// </summary>
        [ProtoMember(73)]
        public int _goalListType;
        /// <summary>
        /// Read directly, not through its property, by GetGoal, which uses each profile's own level
        /// to decide whose goal progress wins.
        /// </summary>
        [ProtoMember(45)]
        public int _currentGoalLevel;
        /// <summary>
        /// Besides ordinary progress counts, GetGoal gives the values -2 and -1 special handling
        /// when profiles share a goal level, so those two values must keep the same meaning in
        /// every profile.
        /// </summary>
        [ProtoMember(46)]
        public int _goal1Progress;
        [ProtoMember(47)]
        public int _goal2Progress;
        [ProtoMember(48)]
        public int _goal3Progress;
        /// <summary>
        /// Unlike most stats, its property returns only this profile's value and never looks at
        /// linked profiles.
        /// </summary>
        [ProtoMember(49)]
        public int _useGameCenter;
        [ProtoMember(44)]
        public int _tutorialComplete;

        /// <summary>
        /// The counters from here on are combined by sum, except the most, highest and furthest
        /// records, which take the maximum.
        /// </summary>
        [ProtoMember(35)]
        public int _totalPlayTime;
        [ProtoMember(13)]
        public int _llamasSaved;
        [ProtoMember(51)]
        public int _birdsSpooked;
        [ProtoMember(14)]
        public int _chasmsJumped;
        [ProtoMember(16)]
        public int _metersTravelled;
        [ProtoMember(36)]
        public int _metersDecended;
        [ProtoMember(17)]
        public int _flipsLanded;
        [ProtoMember(18)]
        public int _mostFlipsWithoutCrashing;
        [ProtoMember(19)]
        public int _mostFlipsInOneJump;
        [ProtoMember(20)]
        public int _highestBoostLevel;
        [ProtoMember(21)]
        public int _highestSpeed;
        [ProtoMember(22)]
        public int _highestJump;
        [ProtoMember(23)]
        public int _furthestJump;
        [ProtoMember(24)]
        public int _badLandings;
        [ProtoMember(27)]
        public int _eldersWoken;
        [ProtoMember(28)]
        public int _eldersEscaped;
        [ProtoMember(29)]
        public int _eldersEscapedWithSpeed;
        [ProtoMember(31)]
        public int _timesJumped;
        [ProtoMember(32)]
        public int _rocksJumped;
        [ProtoMember(34)]
        public int _rocksSmashed;
        [ProtoMember(25)]
        public int _rocksHit;
        [ProtoMember(57)]
        public int _rocksBounced;
        [ProtoMember(60)]
        public int _rocksHoveredOver;
        [ProtoMember(33)]
        public int _firepitsJumped;
        [ProtoMember(53)]
        public int _firepitsSmashed;
        [ProtoMember(54)]
        public int _firepitsHit;
        [ProtoMember(58)]
        public int _firepitsBounced;
        [ProtoMember(59)]
        public int _firepitsHoveredOver;

        [ProtoMember(37)]
        public int _zoneCount;
        [ProtoMember(38)]
        public int _weatherCount;
        [ProtoMember(39)]
        public int _dayCount;
        [ProtoMember(40)]
        public int _powerupsCollected;
        [ProtoMember(50)]
        public int _superCoinsCollected;
        [ProtoMember(52)]
        public int _icePatchesSlid;
        [ProtoMember(55)]
        public int _buntingLinesGrinded;
        [ProtoMember(56)]
        public int _roofsGrinded;
        [ProtoMember(61)]
        public int _metersGrinded;
        [ProtoMember(62)]
        public int _flagsRipped;
        [ProtoMember(63)]
        public int _metersFlown;
        [ProtoMember(64)]
        public int _metersFlownProximity;
        [ProtoMember(65)]
        public int _wingsuitLoops;
        [ProtoMember(66)]
        public int _wingsuitArchways;
        [ProtoMember(67)]
        public int _chasmsFallenIn;
        [ProtoMember(68)]
        public int _snowboardsStuckInSnow;
        [ProtoMember(69)]
        public int _lightningStrikes;
        [ProtoMember(70)]
        public int _rampsJumped;
        /// <summary>
        /// Read and written as this profile's own value only, with no merging across linked
        /// profiles.
        /// </summary>
        [ProtoMember(71)]
        public int _savedCharacter;
        [ProtoMember(72)]
        public int _shownCharacterSelectPopup;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// reading. An instance made this way keeps timeStamp at DateTime's default and deviceID
        /// and deviceName at null until data is loaded into them.
        /// </summary>
        public StatProfile()
        {

        }
        /// <summary>
        /// dm becomes deviceName and id becomes deviceID; timeStamp takes the local clock time of
        /// creation.
        /// </summary>
        public StatProfile(string dm, string id)
        {
            timeStamp = DateTime.Now;

            deviceName = dm;
            deviceID = id;
        }
        #region Getters/Setters
        [XmlIgnore]
        public int coins
        {
            // With an own value of 50 and two linked profiles holding 20 and 30, this returns 100.
            // The setter stores its argument as this profile's own share only. Reading 100, adding
            // 10 and writing the result stores 110 in _coins, so the next read returns 160.
            get { return GetSum(x => x._coins); }
            set { _coins = value; }
        }
        [XmlIgnore]
        public int wingsuit
        {
            // Owned items and upgrade levels take the highest value among the profiles, so a level
            // reached on any linked device counts here.
            get { return GetMax(x => x._wingsuit); }
            set { _wingsuit = value; }
        }
        [XmlIgnore]
        public int coinDoubler
        {
            get { return GetMax(x => x._coinDoubler); }
            set { _coinDoubler = value; }
        }
        [XmlIgnore]
        public int magicScarf
        {
            get { return GetMax(x => x._magicScarf); }
            set { _magicScarf = value; }
        }
        [XmlIgnore]
        public int helmets
        {
            // Helmets are summed, not maxed like the other owned items above.
            get { return GetSum(x => x._helmets); }
            set { _helmets = value; }
        }
        [XmlIgnore]
        public int magnetTimerLevel
        {
            get { return GetMax(x => x._magnetTimerLevel); }
            set { _magnetTimerLevel = value; }
        }
        [XmlIgnore]
        public int hoverTimerLevel
        {
            get { return GetMax(x => x._hoverTimerLevel); }
            set { _hoverTimerLevel = value; }
        }
        [XmlIgnore]
        public int flipSpeedLevel
        {
            get { return GetMax(x => x._flipSpeedLevel); }
            set { _flipSpeedLevel = value; }
        }
        [XmlIgnore]
        public int jumpStrengthLevel
        {
            get { return GetMax(x => x._jumpStrengthLevel); }
            set { _jumpStrengthLevel = value; }
        }
        [XmlIgnore]
        public int score
        {
            get { return GetSum(x => x._score); }
            set { _score = value; }
        }
        [XmlIgnore]
        public int bestChainScore
        {
            get { return GetMax(x => x._bestChainScore); }
            set { _bestChainScore = value; }
        }
        [XmlIgnore]
        public int bestChainMultiplier
        {
            get { return GetMax(x => x._bestChainMultiplier); }
            set { _bestChainMultiplier = value; }
        }
        [XmlIgnore]
        public int bestTotalScore
        {
            get { return GetMax(x => x._bestTotalScore); }
            set { _bestTotalScore = value; }
        }
        [XmlIgnore]
        public int bestDistance
        {
            // A best record is the largest value among the profiles. With own 400 and linked 900
            // and 250, this returns 900.
            get {  return GetMax(x => x._bestDistance); }
            set { _bestDistance = value; }
        }
        [XmlIgnore]
        public int goalListType
        {
            // Combined by maximum, so the result is the highest list type among the profiles,
            // whatever level each one has reached.
            get { return GetMax(x => x._goalListType); }
            set { _goalListType = value; }
        }
        [XmlIgnore]
        public int currentGoalLevel
        {
            get { return GetMax(x => x._currentGoalLevel); }
            set { _currentGoalLevel = value; }
        }
        [XmlIgnore]
        public int goal1Progress
        {
            // All three goal slots go through GetGoal, so each one's progress comes from whichever
            // profile is furthest along in goal levels.
            get { return GetGoal(x => x._goal1Progress);}
            set { _goal1Progress = value; }
        }
        [XmlIgnore]
        public int goal2Progress
        {
            get { return GetGoal(x => x._goal2Progress); }
            set { _goal2Progress = value; }
        }
        [XmlIgnore]
        public int goal3Progress
        {
            get { return GetGoal(x => x._goal3Progress); }
            set { _goal3Progress = value;}
        }
        [XmlIgnore]
        public int tutorialComplete
        {
            get { return GetMax(x => x._tutorialComplete); }
            set { _tutorialComplete = value; }
        }
        [XmlIgnore]
        public int useGameCenter
        {
            // Returns only this profile's own setting, so one linked profile does not change
            // another's.
            get { return _useGameCenter; }
            set { _useGameCenter = value; }
        }
        [XmlIgnore]
        public int totalPlayTime
        {
            get { return GetSum(x => x._totalPlayTime); }
            set { _totalPlayTime = value; }
        }
        [XmlIgnore]
        public int llamasSaved
        {
            get { return GetSum(x => x._llamasSaved); }
            set { _llamasSaved = value; }
        }
        [XmlIgnore]
        public int birdsSpooked
        {
            get { return GetSum(x => x._birdsSpooked); }
            set { _birdsSpooked = value; }
        }
        [XmlIgnore]
        public int chasmsJumped
        {
            get { return GetSum(x => x._chasmsJumped); }
            set { _chasmsJumped = value; }
        }
        [XmlIgnore]
        public int metersTravelled
        {
            get { return GetSum(x => x._metersTravelled); }
            set { _metersTravelled = value; }
        }
        [XmlIgnore]
        public int metersDecended
        {
            get { return GetSum(x => x._metersDecended); }
            set { _metersDecended = value; }
        }
        [XmlIgnore]
        public int flipsLanded
        {
            get { return GetSum(x => x._flipsLanded); }
            set { _flipsLanded = value; }
        }
        [XmlIgnore]
        public int mostFlipsWithoutCrashing
        {
            // The record stats use maximum: combining all devices keeps the single best result,
            // not the total.
            get { return GetMax(x => x._mostFlipsWithoutCrashing); }
            set { _mostFlipsWithoutCrashing = value; }
        }
        [XmlIgnore]
        public int mostFlipsInOneJump
        {
            get { return GetMax(x => x._mostFlipsInOneJump); }
            set { _mostFlipsInOneJump = value; }
        }
        [XmlIgnore]
        public int highestBoostLevel
        {
            get { return GetMax(x => x._highestBoostLevel); }
            set { _highestBoostLevel = value; }
        }
        [XmlIgnore]
        public int highestSpeed
        {
            get { return GetMax(x => x._highestSpeed); }
            set { _highestSpeed = value; }
        }
        [XmlIgnore]
        public int highestJump
        {
            get { return GetMax(x => x._highestJump); }
            set { _highestJump = value; }
        }
        [XmlIgnore]
        public int furthestJump
        {
            get { return GetMax(x => x._furthestJump); }
            set { _furthestJump = value; }
        }
        [XmlIgnore]
        public int badLandings
        {
            get { return GetSum(x => x._badLandings); }
            set { _badLandings = value; }
        }
        [XmlIgnore]
        public int eldersWoken
        {
            get { return GetSum(x => x._eldersWoken); }
            set { _eldersWoken = value; }
        }
        [XmlIgnore]
        public int eldersEscaped
        {
            get { return GetSum(x => x._eldersEscaped); }
            set { _eldersEscaped = value; }
        }
        [XmlIgnore]
        public int eldersEscapedWithSpeed
        {
            get { return GetSum(x => x._eldersEscapedWithSpeed); }
            set { _eldersEscapedWithSpeed = value; }
        }
        [XmlIgnore]
        public int timesJumped
        {
            get { return GetSum(x => x._timesJumped); }
            set { _timesJumped = value; }
        }
        [XmlIgnore]
        public int rocksJumped
        {
            get { return GetSum(x => x._rocksJumped); }
            set { _rocksJumped = value; }
        }
        [XmlIgnore]
        public int rocksSmashed
        {
            get { return GetSum(x => x._rocksSmashed); }
            set { _rocksSmashed = value; }
        }
        [XmlIgnore]
        public int rocksHit
        {
            get { return GetSum(x => x._rocksHit); }
            set { _rocksHit = value; }
        }
        [XmlIgnore]
        public int rocksBounced
        {
            get { return GetSum(x => x._rocksBounced); }
            set { _rocksBounced = value; }
        }
        [XmlIgnore]
        public int rocksHoveredOver
        {
            get { return GetSum(x => x._rocksHoveredOver); }
            set { _rocksHoveredOver = value; }
        }
        [XmlIgnore]
        public int firepitsJumped
        {
            get { return GetSum(x => x._firepitsJumped); }
            set { _firepitsJumped = value; }
        }
        [XmlIgnore]
        public int firepitsSmashed
        {
            get { return GetSum(x => x._firepitsSmashed); }
            set { _firepitsSmashed = value; }
        }
        [XmlIgnore]
        public int firepitsHit
        {
            get { return GetSum(x => x._firepitsHit); }
            set { _firepitsHit = value; }
        }
        [XmlIgnore]
        public int firepitsBounced
        {
            get { return GetSum(x => x._firepitsBounced); }
            set { _firepitsBounced = value; }
        }
        [XmlIgnore]
        public int firepitsHoveredOver
        {
            get { return GetSum(x => x._firepitsHoveredOver); }
            set { _firepitsHoveredOver = value; }
        }
        [XmlIgnore]
        public int zoneCount
        {
            get { return GetSum(x => x._zoneCount); }
            set { _zoneCount = value; }
        }
        [XmlIgnore]
        public int weatherCount
        {
            get { return GetSum(x => x._weatherCount); }
            set { _weatherCount = value; }
        }
        [XmlIgnore]
        public int dayCount
        {
            get { return GetSum(x => x._dayCount); }
            set { _dayCount = value; }
        }
        [XmlIgnore]
        public int powerupsCollected
        {
            get { return GetSum(x => x._powerupsCollected); }
            set { _powerupsCollected = value; }
        }
        [XmlIgnore]
        public int superCoinsCollected
        {
            get { return GetSum(x => x._superCoinsCollected); }
            set { _superCoinsCollected = value; }
        }
        [XmlIgnore]
        public int icePatchesSlid
        {
            get { return GetSum(x => x._icePatchesSlid); }
            set { _icePatchesSlid = value; }
        }
        [XmlIgnore]
        public int buntingLinesGrinded
        {
            get { return GetSum(x => x._buntingLinesGrinded); }
            set { _buntingLinesGrinded = value; }
        }
        [XmlIgnore]
        public int roofsGrinded
        {
            get { return GetSum(x => x._roofsGrinded); }
            set { _roofsGrinded = value; }
        }
        [XmlIgnore]
        public int metersGrinded
        {
            get { return GetSum(x => x._metersGrinded); }
            set { _metersGrinded = value; }
        }
        [XmlIgnore]
        public int flagsRipped
        {
            get { return GetSum(x => x._flagsRipped); }
            set { _flagsRipped = value; }
        }
        [XmlIgnore]
        public int metersFlown
        {
            get { return GetSum(x => x._metersFlown); }
            set { _metersFlown = value; }
        }
        [XmlIgnore]
        public int metersFlownProximity
        {
            get { return GetSum(x => x._metersFlownProximity); }
            set { _metersFlownProximity = value; }
        }
        [XmlIgnore]
        public int wingsuitLoops
        {
            get { return GetSum(x => x._wingsuitLoops); }
            set { _wingsuitLoops = value; }
        }
        [XmlIgnore]
        public int wingsuitArchways
        {
            get { return GetSum(x => x._wingsuitArchways); }
            set { _wingsuitArchways = value; }
        }
        [XmlIgnore]
        public int chasmsFallenIn
        {
            get { return GetSum(x => x._chasmsFallenIn); }
            set { _chasmsFallenIn = value; }
        }
        [XmlIgnore]
        public int snowboardsStuckInSnow
        {
            get { return GetSum(x => x._snowboardsStuckInSnow); }
            set { _snowboardsStuckInSnow = value; }
        }
        [XmlIgnore]
        public int lightningStrikes
        {
            get { return GetSum(x => x._lightningStrikes); }
            set { _lightningStrikes = value; }
        }
        [XmlIgnore]
        public int rampsJumped
        {
            get { return GetSum(x => x._rampsJumped); }
            set { _rampsJumped = value; }
        }
        [XmlIgnore]
        public int savedCharacter
        {
            // Like useGameCenter, this reads only this profile's own value.
            get { return _savedCharacter; }
            set { _savedCharacter = value; }
        }
        [XmlIgnore]
        public int shownCharacterSelectPopup
        {
            // Combined by maximum, so a nonzero value in any linked profile makes this read
            // nonzero.
            get { return GetMax(x => x._shownCharacterSelectPopup); }
            set { _shownCharacterSelectPopup = value; }
        }
        #endregion

        /// <summary>
        /// Applies the selector to every linked profile and to this one and adds the results. With
        /// no linked profiles it returns this profile's value alone. The int addition has no
        /// overflow check, so it wraps around unless the build enables checked arithmetic.
        /// </summary>
        int GetSum(Func<StatProfile, int> fs)
        {
            if (referenceProfiles.Count > 0)
            {
                int sum = 0;
                for (int i = 0; i < referenceProfiles.Count; i++)
                {
                    sum += fs(referenceProfiles[i]);
                }
                // This profile's own value is added last, after all the linked ones.
                return sum + fs(this);
            }
            return fs(this);
        }

        /// <summary>
        /// Returns the largest selected value among the linked profiles and this one. The running
        /// maximum starts at 0, so when linked profiles exist the result is never below 0. For
        /// example, own -1 with one linked -3 gives 0, while own -1 with no linked profiles gives
        /// -1.
        /// </summary>
        int GetMax(Func<StatProfile, int> fs)
        {
            if (referenceProfiles.Count > 0)
            {
                int max = 0;
                for (int i = 0; i < referenceProfiles.Count; i++ )
                {
                    // Uses Unity's Mathf.Max integer overload, so the result stays an exact int.
                    max = Mathf.Max(fs(referenceProfiles[i]), max);
                }
                return Mathf.Max(fs(this), max);
            }
            return fs(this);
        }

        /// <summary>
        /// Float counterpart of the method above, with the same 0 starting point. Overload
        /// resolution picks the int version for the int selectors used in this class.
        /// </summary>
        float GetMax(Func<StatProfile, float> fs)
        {
            if (referenceProfiles.Count > 0)
            {
                float max = 0;
                for (int i = 0; i < referenceProfiles.Count; i++)
                {
                    max = Mathf.Max(fs(referenceProfiles[i]), max);
                }
                return Mathf.Max(fs(this), max);
            }
            return fs(this);
        }

        /// <summary>
        /// Takes goal progress from the profile with the highest own _currentGoalLevel, starting
        /// from this profile's level and progress. Example: own level 2 with progress 5. A linked
        /// profile at level 3 with progress 1 replaces both, giving 1. Another at level 3 with
        /// progress 4 gives the maximum, 4. Another at level 3 with -1 gives -1, and later level-3
        /// profiles with ordinary progress cannot lift it. Profiles at lower levels are skipped.
        /// </summary>
        int GetGoal(Func<StatProfile, int> fs)
        {
            if (referenceProfiles.Count > 0)
            {
                // Reads the raw field rather than the currentGoalLevel property, because the
                // property already takes the maximum over every profile and could not show which
                // profile is ahead.
                int highestLevelFound = _currentGoalLevel;
                int goalProgress = fs(this);
                for (int i = 0; i < referenceProfiles.Count; i++)
                {
                    int testLevel = referenceProfiles[i]._currentGoalLevel;
                    int testGoal = fs(referenceProfiles[i]);
                    if (testLevel > highestLevelFound)
                    {
                        // A profile at a higher level replaces the progress outright, even when
                        // the current value is -2 or -1.
                        highestLevelFound = testLevel;
                        goalProgress = testGoal;
                        continue;
                    }
                    else if (testLevel == highestLevelFound)
                    {
                        // At an equal level, -2 outranks everything, including -1, and once set it
                        // stays until a higher level appears.
                        if (testGoal == -2 || goalProgress == -2)
                        {
                            goalProgress = -2;
                            continue;
                        }
                        else if (testGoal == -1 || goalProgress == -1)
                        {
                            goalProgress = -1;
                            continue;
                        }
                        else
                            goalProgress = Mathf.Max(testGoal, goalProgress);
                    }
                }
                return goalProgress;
            }
            // With no linked profiles this returns only this profile's own progress, without the
            // special-value rules.
            return fs(this);
        }
    }
}
