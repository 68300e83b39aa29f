/*
 * Defines three protobuf message classes in namespace OB: RobotUpgrade, WarningNotify and
 * RobotDeathNotify. RobotDeathNotify also carries nested Blood and Achievement enums, an optional
 * HpChangeDetailPct sub-message and a repeated list of Assist messages. Each class follows the
 * same cycle: its static parser makes an empty instance and fills it through
 * MergeFrom(CodedInputStream), which stores fields by wire tag and keeps unrecognised tags in an
 * UnknownFieldSet. CalculateSize and WriteTo then emit only the fields that hold non-default
 * values, followed by those unknown fields. Equality, hashing, cloning and object-to-object
 * merging all walk the same field set, so a new field has to be added to each of them.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System;
using System.Diagnostics;

namespace OB
{
    /// <summary>
    /// ************ 机甲升级 **************
    /// </summary>
    public sealed class RobotUpgrade : IMessage<RobotUpgrade>, IEquatable<RobotUpgrade>, IDeepCloneable<RobotUpgrade>
    {
        /// <summary>
        /// A single stateless parser is shared by all callers. Its factory supplies a fresh, empty
        /// RobotUpgrade, which parsing then fills through MergeFrom(CodedInputStream).
        /// </summary>
        private static readonly MessageParser<RobotUpgrade> _parser = new MessageParser<RobotUpgrade>(() => new RobotUpgrade());
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not recognise. It stays null
        /// until one arrives, and WriteTo emits it after the known fields, so such data survives a
        /// read-then-write round trip.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<RobotUpgrade> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Index 12 is this message's position in the GameHpReflection descriptor's message
            // list. The two classes below use 13 and 14, so reordering that list means updating
            // each index.
            get { return GameHpReflection.Descriptor.MessageTypes[12]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public RobotUpgrade()
        {
        }

        [DebuggerNonUserCode]
        public RobotUpgrade(RobotUpgrade other) : this()
        {
            // All four known fields are value types and are copied directly. Only the
            // unknown-field set is a reference, and it gets its own copy through
            // UnknownFieldSet.Clone so the two messages do not share it.
            robotId_ = other.robotId_;
            currentLevel_ = other.currentLevel_;
            teamId_ = other.teamId_;
            type_ = other.type_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public RobotUpgrade Clone()
        {
            // Clone delegates to the copy constructor, so any field added to this class must also
            // be copied there.
            return new RobotUpgrade(this);
        }

        /// <summary>Field number for the "robot_id" field.</summary>
        public const int RobotIdFieldNumber = 1;
        /// <summary>
        /// Zero doubles as the unset value: WriteTo, CalculateSize and MergeFrom(RobotUpgrade) all
        /// skip a RobotId of 0.
        /// </summary>
        private int robotId_;
        [DebuggerNonUserCode]
        public int RobotId
        {
            get { return robotId_; }
            set
            {
                robotId_ = value;
            }
        }

        /// <summary>Field number for the "current_level" field.</summary>
        public const int CurrentLevelFieldNumber = 2;
        private int currentLevel_;
        [DebuggerNonUserCode]
        public int CurrentLevel
        {
            get { return currentLevel_; }
            set
            {
                currentLevel_ = value;
            }
        }

        /// <summary>Field number for the "team_id" field.</summary>
        public const int TeamIdFieldNumber = 3;
        /// <summary>
        /// Starts at InvalidTeam, the value treated as unset. An InvalidTeam team is never written
        /// to the wire and never overwrites another message's team during MergeFrom.
        /// </summary>
        private TeamType teamId_ = TeamType.InvalidTeam;
        [DebuggerNonUserCode]
        public TeamType TeamId
        {
            get { return teamId_; }
            set
            {
                teamId_ = value;
            }
        }

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 4;
        /// <summary>
        /// Qualified as OB.Type because the property declared just below is also named Type, and
        /// inside this class that name would otherwise resolve to the property rather than the
        /// enum.
        /// </summary>
        private Type type_ = OB.Type.InvalidType;
        [DebuggerNonUserCode]
        public Type Type
        {
            get { return type_; }
            set
            {
                type_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // The as-cast turns an argument of any other type into null, and the typed overload
            // answers null with false.
            return Equals(other as RobotUpgrade);
        }

        [DebuggerNonUserCode]
        public bool Equals(RobotUpgrade other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The same instance is equal to itself without comparing fields.
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (RobotId != other.RobotId) return false;
            if (CurrentLevel != other.CurrentLevel) return false;
            if (TeamId != other.TeamId) return false;
            if (Type != other.Type) return false;
            // Unknown fields take part in equality. Two messages with identical known fields but
            // different unrecognised wire data compare unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Each non-default field is XORed into a seed of 1, and defaults add nothing, so equal
            // messages always hash alike. XOR lets values cancel out: RobotId 5 and CurrentLevel 5
            // give 1 ^ 5 ^ 5 = 1, the same hash as an empty message.
            int hash = 1;
            if (RobotId != 0) hash ^= RobotId.GetHashCode();
            if (CurrentLevel != 0) hash ^= CurrentLevel.GetHashCode();
            if (TeamId != TeamType.InvalidTeam) hash ^= TeamId.GetHashCode();
            if (Type != OB.Type.InvalidType) hash ^= Type.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Renders the message as JSON through JsonFormatter's diagnostic form. This output is
            // meant for logs and debugging, not for parsing back.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Fields are written in ascending field number. Each one is a one-byte tag, (field <<
            // 3) | wire type, followed by its value, so tag 8 is field 1 as a varint. A field at
            // its default is left out entirely.
            if (RobotId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(RobotId);
            }
            if (CurrentLevel != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(CurrentLevel);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                // Enums are written as their integer value, so an out-of-range number stored by
                // parsing is emitted unchanged.
                output.WriteRawTag(24);
                output.WriteEnum((int)TeamId);
            }
            if (Type != OB.Type.InvalidType)
            {
                output.WriteRawTag(32);
                output.WriteEnum((int)Type);
            }
            if (_unknownFields != null)
            {
                // Unknown fields are appended after the known ones, so data this class does not
                // understand is passed on.
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Must mirror WriteTo exactly, because Google.Protobuf sizes output buffers from this
            // result. Each present field costs one tag byte, since field numbers up to 15 fit in
            // one, plus its varint. For example, RobotId 300 needs 2 varint bytes, 3 in all, while
            // any negative int32 takes 10 varint bytes, 11 in all.
            int size = 0;
            if (RobotId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(RobotId);
            }
            if (CurrentLevel != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(CurrentLevel);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)TeamId);
            }
            if (Type != OB.Type.InvalidType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)Type);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(RobotUpgrade other)
        {
            // A null source leaves this message untouched.
            if (other == null)
            {
                return;
            }
            // Only non-default values overwrite, so a merge can set a field but never reset it to
            // 0, InvalidTeam or InvalidType. To clear a field, assign the property directly.
            if (other.RobotId != 0)
            {
                RobotId = other.RobotId;
            }
            if (other.CurrentLevel != 0)
            {
                CurrentLevel = other.CurrentLevel;
            }
            if (other.TeamId != TeamType.InvalidTeam)
            {
                TeamId = other.TeamId;
            }
            if (other.Type != OB.Type.InvalidType)
            {
                Type = other.Type;
            }
            // Unknown fields from both messages are combined rather than replaced.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, or at the end of the current length limit
            // when this message is nested, and that ends the loop. A tag seen twice simply
            // overwrites the earlier value.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Any tag not listed below is kept in the unknown-field set rather than
                        // dropped. That includes a known field number arriving with an unexpected
                        // wire type, such as field 1 as tag 10.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        {
                            RobotId = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            CurrentLevel = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            // The wire integer is cast straight into the backing field. C# enum
                            // casts do not check range, so a number outside TeamType is stored and
                            // later written back as is.
                            teamId_ = (TeamType)input.ReadEnum();
                            break;
                        }
                    case 32:
                        {
                            type_ = (Type)input.ReadEnum();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// ************ 警告通知 ***********
    /// </summary>
    public sealed class WarningNotify : IMessage<WarningNotify>, IEquatable<WarningNotify>, IDeepCloneable<WarningNotify>
    {
        private static readonly MessageParser<WarningNotify> _parser = new MessageParser<WarningNotify>(() => new WarningNotify());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<WarningNotify> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Index 13 in the same GameHpReflection message list that RobotUpgrade indexes at 12.
            get { return GameHpReflection.Descriptor.MessageTypes[13]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public WarningNotify()
        {
        }

        [DebuggerNonUserCode]
        public WarningNotify(WarningNotify other) : this()
        {
            // Copies all five fields directly. The only reference held is the unknown-field set,
            // which is cloned.
            type_ = other.type_;
            teamId_ = other.teamId_;
            robotId_ = other.robotId_;
            isTeam_ = other.isTeam_;
            robotType_ = other.robotType_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public WarningNotify Clone()
        {
            return new WarningNotify(this);
        }

        /// <summary>Field number for the "type" field.</summary>
        public const int TypeFieldNumber = 1;
        /// <summary>
        /// A plain int, unlike RobotType below, which uses the OB.Type enum. Zero counts as unset
        /// here.
        /// </summary>
        private int type_;
        [DebuggerNonUserCode]
        public int Type
        {
            get { return type_; }
            set
            {
                type_ = value;
            }
        }

        /// <summary>Field number for the "team_id" field.</summary>
        public const int TeamIdFieldNumber = 2;
        private TeamType teamId_ = TeamType.InvalidTeam;
        [DebuggerNonUserCode]
        public TeamType TeamId
        {
            get { return teamId_; }
            set
            {
                teamId_ = value;
            }
        }

        /// <summary>Field number for the "robot_id" field.</summary>
        public const int RobotIdFieldNumber = 3;
        private int robotId_;
        [DebuggerNonUserCode]
        public int RobotId
        {
            get { return robotId_; }
            set
            {
                robotId_ = value;
            }
        }

        /// <summary>Field number for the "is_team" field.</summary>
        public const int IsTeamFieldNumber = 4;
        /// <summary>
        /// false is the default and is treated as unset, so only true is ever written or merged.
        /// MergeFrom(WarningNotify) therefore cannot switch IsTeam back to false.
        /// </summary>
        private bool isTeam_;
        [DebuggerNonUserCode]
        public bool IsTeam
        {
            get { return isTeam_; }
            set
            {
                isTeam_ = value;
            }
        }

        /// <summary>Field number for the "robot_type" field.</summary>
        public const int RobotTypeFieldNumber = 5;
        /// <summary>
        /// The OB prefix is required because the int property Type above hides the enum name within
        /// this class.
        /// </summary>
        private Type robotType_ = OB.Type.InvalidType;
        [DebuggerNonUserCode]
        public Type RobotType
        {
            get { return robotType_; }
            set
            {
                robotType_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as WarningNotify);
        }

        [DebuggerNonUserCode]
        public bool Equals(WarningNotify other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Type != other.Type) return false;
            if (TeamId != other.TeamId) return false;
            if (RobotId != other.RobotId) return false;
            if (IsTeam != other.IsTeam) return false;
            if (RobotType != other.RobotType) return false;
            // As in RobotUpgrade, unrecognised wire data also has to match for two notifications
            // to be equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // Here Type is the int property, so it is checked against 0. RobotType is the enum and
            // is checked against InvalidType.
            if (Type != 0) hash ^= Type.GetHashCode();
            if (TeamId != TeamType.InvalidTeam) hash ^= TeamId.GetHashCode();
            if (RobotId != 0) hash ^= RobotId.GetHashCode();
            // A bool only joins the hash when true, matching the rule that false means unset.
            if (IsTeam != false) hash ^= IsTeam.GetHashCode();
            if (RobotType != OB.Type.InvalidType) hash ^= RobotType.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Tags 8, 16, 24, 32 and 40 are fields 1 to 5, each with the varint wire type. The
            // int, the team enum, the bool and the robot-type enum all travel as varints.
            if (Type != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Type);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                output.WriteRawTag(16);
                output.WriteEnum((int)TeamId);
            }
            if (RobotId != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(RobotId);
            }
            if (IsTeam != false)
            {
                output.WriteRawTag(32);
                output.WriteBool(IsTeam);
            }
            if (RobotType != OB.Type.InvalidType)
            {
                output.WriteRawTag(40);
                output.WriteEnum((int)RobotType);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Type != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Type);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)TeamId);
            }
            if (RobotId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(RobotId);
            }
            if (IsTeam != false)
            {
                // A bool is always one varint byte, so a true IsTeam costs exactly 2 bytes: the
                // tag plus the value.
                size += 1 + 1;
            }
            if (RobotType != OB.Type.InvalidType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)RobotType);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(WarningNotify other)
        {
            if (other == null)
            {
                return;
            }
            // The same default-skipping rule applies: a zero Type in the source leaves this
            // message's Type as it was.
            if (other.Type != 0)
            {
                Type = other.Type;
            }
            if (other.TeamId != TeamType.InvalidTeam)
            {
                TeamId = other.TeamId;
            }
            if (other.RobotId != 0)
            {
                RobotId = other.RobotId;
            }
            if (other.IsTeam != false)
            {
                IsTeam = other.IsTeam;
            }
            if (other.RobotType != OB.Type.InvalidType)
            {
                RobotType = other.RobotType;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        {
                            // Int and bool fields go through their properties, while enum fields
                            // are assigned to their backing fields. The setters here do nothing
                            // beyond assignment, so both paths store the same value.
                            Type = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            teamId_ = (TeamType)input.ReadEnum();
                            break;
                        }
                    case 24:
                        {
                            RobotId = input.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            IsTeam = input.ReadBool();
                            break;
                        }
                    case 40:
                        {
                            // The cast names OB.Type explicitly because, inside this class, Type
                            // means the int property.
                            robotType_ = (OB.Type)input.ReadEnum();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// ************ 机器人死亡通知 ***************
    /// </summary>
    public sealed class RobotDeathNotify : IMessage<RobotDeathNotify>, IEquatable<RobotDeathNotify>, IDeepCloneable<RobotDeathNotify>
    {
        private static readonly MessageParser<RobotDeathNotify> _parser = new MessageParser<RobotDeathNotify>(() => new RobotDeathNotify());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<RobotDeathNotify> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Index 14 in the shared GameHpReflection message list.
            get { return GameHpReflection.Descriptor.MessageTypes[14]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public RobotDeathNotify()
        {
        }

        [DebuggerNonUserCode]
        public RobotDeathNotify(RobotDeathNotify other) : this()
        {
            robotId_ = other.robotId_;
            deathReason_ = other.deathReason_;
            nthBlood_ = other.nthBlood_;
            // Detail is a reference, so the copy gets detail_.Clone() when one is present and the
            // two messages do not share one sub-message. Null stays null, meaning absent.
            detail_ = other.detail_ != null ? other.detail_.Clone() : null;
            murderId_ = other.murderId_;
            achievement_ = other.achievement_;
            teamId_ = other.teamId_;
            teamIdOfMurder_ = other.teamIdOfMurder_;
            // assists_ is readonly and never null, so it is cloned without a null check. The clone
            // is a separate RepeatedField, so adding to one list leaves the other alone.
            assists_ = other.assists_.Clone();
            deathRobotType_ = other.deathRobotType_;
            murderRobotType_ = other.murderRobotType_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public RobotDeathNotify Clone()
        {
            return new RobotDeathNotify(this);
        }

        /// <summary>Field number for the "robot_id" field.</summary>
        public const int RobotIdFieldNumber = 1;
        private int robotId_;
        [DebuggerNonUserCode]
        public int RobotId
        {
            get { return robotId_; }
            set
            {
                robotId_ = value;
            }
        }

        /// <summary>Field number for the "death_reason" field.</summary>
        public const int DeathReasonFieldNumber = 2;
        /// <summary>
        /// Zero means unset, so a DeathReason of 0 is not written and does not overwrite during a
        /// merge.
        /// </summary>
        private int deathReason_;
        [DebuggerNonUserCode]
        public int DeathReason
        {
            get { return deathReason_; }
            set
            {
                deathReason_ = value;
            }
        }

        /// <summary>Field number for the "nth_blood" field.</summary>
        public const int NthBloodFieldNumber = 3;
        /// <summary>
        /// The default Blood.Invalid (0) counts as unset. Set values are written as their numbers.
        /// </summary>
        private RobotDeathNotify.Types.Blood nthBlood_ = RobotDeathNotify.Types.Blood.Invalid;
        [DebuggerNonUserCode]
        public RobotDeathNotify.Types.Blood NthBlood
        {
            get { return nthBlood_; }
            set
            {
                nthBlood_ = value;
            }
        }

        /// <summary>Field number for the "detail" field.</summary>
        public const int DetailFieldNumber = 4;
        /// <summary>
        /// Null means the sub-message is absent, and the getter does not create one, so readers
        /// must check for null before using its fields.
        /// </summary>
        private HpChangeDetailPct detail_;
        [DebuggerNonUserCode]
        public HpChangeDetailPct Detail
        {
            get { return detail_; }
            set
            {
                detail_ = value;
            }
        }

        /// <summary>Field number for the "murder_id" field.</summary>
        public const int MurderIdFieldNumber = 5;
        private int murderId_;
        [DebuggerNonUserCode]
        public int MurderId
        {
            get { return murderId_; }
            set
            {
                murderId_ = value;
            }
        }

        /// <summary>Field number for the "achievement" field.</summary>
        public const int AchievementFieldNumber = 6;
        /// <summary>
        /// InvalidAchievement (0) is the unset value and is skipped on write and merge.
        /// </summary>
        private RobotDeathNotify.Types.Achievement achievement_ = RobotDeathNotify.Types.Achievement.InvalidAchievement;
        [DebuggerNonUserCode]
        public RobotDeathNotify.Types.Achievement Achievement
        {
            get { return achievement_; }
            set
            {
                achievement_ = value;
            }
        }

        /// <summary>Field number for the "team_id" field.</summary>
        public const int TeamIdFieldNumber = 7;
        private TeamType teamId_ = TeamType.InvalidTeam;
        [DebuggerNonUserCode]
        public TeamType TeamId
        {
            get { return teamId_; }
            set
            {
                teamId_ = value;
            }
        }

        /// <summary>Field number for the "team_id_of_murder" field.</summary>
        public const int TeamIdOfMurderFieldNumber = 8;
        /// <summary>
        /// Kept separately from TeamId, with the same rule that InvalidTeam means unset.
        /// </summary>
        private TeamType teamIdOfMurder_ = TeamType.InvalidTeam;
        [DebuggerNonUserCode]
        public TeamType TeamIdOfMurder
        {
            get { return teamIdOfMurder_; }
            set
            {
                teamIdOfMurder_ = value;
            }
        }

        /// <summary>Field number for the "assists" field.</summary>
        public const int AssistsFieldNumber = 9;
        /// <summary>
        /// Tag 74 is field 9 with the length-delimited wire type, (9 &lt;&lt; 3) | 2. Each element
        /// is written as its own tagged Assist message and read back through Assist.Parser.
        /// </summary>
        private static readonly FieldCodec<Assist> _repeated_assists_codec
            = FieldCodec.ForMessage(74, Assist.Parser);
        /// <summary>
        /// Created once and readonly. The property exposes only a getter, so callers change the
        /// list's contents rather than replace the list. An empty list writes nothing.
        /// </summary>
        private readonly RepeatedField<Assist> assists_ = new RepeatedField<Assist>();
        [DebuggerNonUserCode]
        public RepeatedField<Assist> Assists
        {
            get { return assists_; }
        }

        /// <summary>Field number for the "death_robot_type" field.</summary>
        public const int DeathRobotTypeFieldNumber = 10;
        /// <summary>
        /// No member of this class is named Type, so the enum can be referred to without the OB
        /// prefix here.
        /// </summary>
        private Type deathRobotType_ = Type.InvalidType;
        [DebuggerNonUserCode]
        public Type DeathRobotType
        {
            get { return deathRobotType_; }
            set
            {
                deathRobotType_ = value;
            }
        }

        /// <summary>Field number for the "murder_robot_type" field.</summary>
        public const int MurderRobotTypeFieldNumber = 11;
        private Type murderRobotType_ = Type.InvalidType;
        [DebuggerNonUserCode]
        public Type MurderRobotType
        {
            get { return murderRobotType_; }
            set
            {
                murderRobotType_ = value;
            }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as RobotDeathNotify);
        }

        [DebuggerNonUserCode]
        public bool Equals(RobotDeathNotify other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (RobotId != other.RobotId) return false;
            if (DeathReason != other.DeathReason) return false;
            if (NthBlood != other.NthBlood) return false;
            // object.Equals handles null on either side: two absent details are equal, and one
            // absent and one present are not. Otherwise HpChangeDetailPct's own Equals decides.
            if (!object.Equals(Detail, other.Detail)) return false;
            if (MurderId != other.MurderId) return false;
            if (Achievement != other.Achievement) return false;
            if (TeamId != other.TeamId) return false;
            if (TeamIdOfMurder != other.TeamIdOfMurder) return false;
            // RepeatedField equality compares elements in order, so the same assists in a
            // different order make the messages unequal.
            if (!assists_.Equals(other.assists_)) return false;
            if (DeathRobotType != other.DeathRobotType) return false;
            if (MurderRobotType != other.MurderRobotType) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (RobotId != 0) hash ^= RobotId.GetHashCode();
            if (DeathReason != 0) hash ^= DeathReason.GetHashCode();
            if (NthBlood != RobotDeathNotify.Types.Blood.Invalid) hash ^= NthBlood.GetHashCode();
            // Detail's hash is included whenever the sub-message exists, even if all of its fields
            // are default.
            if (detail_ != null) hash ^= Detail.GetHashCode();
            if (MurderId != 0) hash ^= MurderId.GetHashCode();
            if (Achievement != RobotDeathNotify.Types.Achievement.InvalidAchievement) hash ^= Achievement.GetHashCode();
            if (TeamId != TeamType.InvalidTeam) hash ^= TeamId.GetHashCode();
            if (TeamIdOfMurder != TeamType.InvalidTeam) hash ^= TeamIdOfMurder.GetHashCode();
            // The assists list is hashed with no emptiness check, since equal lists produce equal
            // hashes either way.
            hash ^= assists_.GetHashCode();
            if (DeathRobotType != Type.InvalidType) hash ^= DeathRobotType.GetHashCode();
            if (MurderRobotType != Type.InvalidType) hash ^= MurderRobotType.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (RobotId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(RobotId);
            }
            if (DeathReason != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(DeathReason);
            }
            if (NthBlood != RobotDeathNotify.Types.Blood.Invalid)
            {
                output.WriteRawTag(24);
                output.WriteEnum((int)NthBlood);
            }
            // Detail is written whenever it is non-null, even if every field inside it is default.
            // An empty sub-message still costs tag 34 (field 4, length-delimited) plus a zero
            // length byte.
            if (detail_ != null)
            {
                output.WriteRawTag(34);
                output.WriteMessage(Detail);
            }
            if (MurderId != 0)
            {
                output.WriteRawTag(40);
                output.WriteInt32(MurderId);
            }
            if (Achievement != RobotDeathNotify.Types.Achievement.InvalidAchievement)
            {
                output.WriteRawTag(48);
                output.WriteEnum((int)Achievement);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                output.WriteRawTag(56);
                output.WriteEnum((int)TeamId);
            }
            if (TeamIdOfMurder != TeamType.InvalidTeam)
            {
                output.WriteRawTag(64);
                output.WriteEnum((int)TeamIdOfMurder);
            }
            // Written between field 8 and field 10 to keep ascending field order.
            // RepeatedField.WriteTo writes nothing for an empty list, and otherwise writes each
            // Assist under tag 74.
            assists_.WriteTo(output, _repeated_assists_codec);
            if (DeathRobotType != Type.InvalidType)
            {
                output.WriteRawTag(80);
                output.WriteEnum((int)DeathRobotType);
            }
            if (MurderRobotType != Type.InvalidType)
            {
                output.WriteRawTag(88);
                output.WriteEnum((int)MurderRobotType);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (RobotId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(RobotId);
            }
            if (DeathReason != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(DeathReason);
            }
            if (NthBlood != RobotDeathNotify.Types.Blood.Invalid)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)NthBlood);
            }
            if (detail_ != null)
            {
                // ComputeMessageSize counts the length prefix as well as the nested bytes, so with
                // its tag byte an empty Detail adds 2.
                size += 1 + CodedOutputStream.ComputeMessageSize(Detail);
            }
            if (MurderId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(MurderId);
            }
            if (Achievement != RobotDeathNotify.Types.Achievement.InvalidAchievement)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)Achievement);
            }
            if (TeamId != TeamType.InvalidTeam)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)TeamId);
            }
            if (TeamIdOfMurder != TeamType.InvalidTeam)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)TeamIdOfMurder);
            }
            // Adds tag, length prefix and body for each Assist, and 0 when the list is empty.
            size += assists_.CalculateSize(_repeated_assists_codec);
            if (DeathRobotType != Type.InvalidType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)DeathRobotType);
            }
            if (MurderRobotType != Type.InvalidType)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int)MurderRobotType);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(RobotDeathNotify other)
        {
            if (other == null)
            {
                return;
            }
            if (other.RobotId != 0)
            {
                RobotId = other.RobotId;
            }
            if (other.DeathReason != 0)
            {
                DeathReason = other.DeathReason;
            }
            if (other.NthBlood != RobotDeathNotify.Types.Blood.Invalid)
            {
                NthBlood = other.NthBlood;
            }
            // Detail is merged field by field into the existing sub-message rather than replaced,
            // creating an empty one first if needed. Values set only on this side survive unless
            // the source holds non-default values for them.
            if (other.detail_ != null)
            {
                if (detail_ == null)
                {
                    detail_ = new HpChangeDetailPct();
                }
                Detail.MergeFrom(other.Detail);
            }
            if (other.MurderId != 0)
            {
                MurderId = other.MurderId;
            }
            if (other.Achievement != RobotDeathNotify.Types.Achievement.InvalidAchievement)
            {
                Achievement = other.Achievement;
            }
            if (other.TeamId != TeamType.InvalidTeam)
            {
                TeamId = other.TeamId;
            }
            if (other.TeamIdOfMurder != TeamType.InvalidTeam)
            {
                TeamIdOfMurder = other.TeamIdOfMurder;
            }
            // Assists are appended, not replaced: merging a message with 2 assists into one with 3
            // leaves 5.
            assists_.Add(other.assists_);
            if (other.DeathRobotType != Type.InvalidType)
            {
                DeathRobotType = other.DeathRobotType;
            }
            if (other.MurderRobotType != Type.InvalidType)
            {
                MurderRobotType = other.MurderRobotType;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        {
                            RobotId = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            DeathReason = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            nthBlood_ = (RobotDeathNotify.Types.Blood)input.ReadEnum();
                            break;
                        }
                    case 34:
                        {
                            // A repeated occurrence of field 4 on the wire merges into the same
                            // Detail rather than replacing it, matching the object merge above.
                            if (detail_ == null)
                            {
                                detail_ = new HpChangeDetailPct();
                            }
                            input.ReadMessage(detail_);
                            break;
                        }
                    case 40:
                        {
                            MurderId = input.ReadInt32();
                            break;
                        }
                    case 48:
                        {
                            achievement_ = (RobotDeathNotify.Types.Achievement)input.ReadEnum();
                            break;
                        }
                    case 56:
                        {
                            teamId_ = (TeamType)input.ReadEnum();
                            break;
                        }
                    case 64:
                        {
                            teamIdOfMurder_ = (TeamType)input.ReadEnum();
                            break;
                        }
                    case 74:
                        {
                            // Each tag-74 occurrence parses one Assist and appends it, so the list
                            // keeps wire order.
                            assists_.AddEntriesFrom(input, _repeated_assists_codec);
                            break;
                        }
                    case 80:
                        {
                            deathRobotType_ = (Type)input.ReadEnum();
                            break;
                        }
                    case 88:
                        {
                            murderRobotType_ = (Type)input.ReadEnum();
                            break;
                        }
                }
            }
        }

        #region Nested types
        /// <summary>Container for nested types declared in the RobotDeathNotify message type.</summary>
        [DebuggerNonUserCode]
        public static class Types
        {
            /// <summary>
            /// Blood 0 is the unset value, and One to Six are the other named values. Because
            /// parsing casts without checking, any other number can still be stored.
            /// </summary>
            public enum Blood
            {
                /// <summary>
                /// OriginalName keeps the proto-side name, which the JSON formatter and reflection
                /// use instead of the C# member name.
                /// </summary>
                [OriginalName("BLOOD_INVALID")] Invalid = 0,
                [OriginalName("BLOOD_ONE")] One = 1,
                [OriginalName("BLOOD_TWO")] Two = 2,
                [OriginalName("BLOOD_THREE")] Three = 3,
                [OriginalName("BLOOD_FOUR")] Four = 4,
                [OriginalName("BLOOD_FIVE")] Five = 5,
                [OriginalName("BLOOD_SIX")] Six = 6,
            }
            /// <summary>
            /// InvalidAchievement (0) is the unset value. Only 1 and 2 are named besides it, though
            /// parsing can store other numbers.
            /// </summary>
            public enum Achievement
            {
                [OriginalName("INVALID_ACHIEVEMENT")] InvalidAchievement = 0,
                [OriginalName("ACE_ACHIEVEMENT_RED")] AceAchievementRed = 1,
                [OriginalName("ACE_ACHIEVEMENT_BLUE")] AceAchievementBlue = 2,
            }
        }
        #endregion
    }
}
