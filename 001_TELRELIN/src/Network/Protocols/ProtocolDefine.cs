/*
 * Defines network messages that are each converted two ways: to a binary buffer through
 * BinaryPacker and BinaryUnpacker, and to a comma-separated text form through DefaultToString and
 * DefaultParse. Every class derives from ProtocolBase and sets its ProtocolID in its constructor.
 * In both forms the base class members come first, followed by the class's own fields in one fixed
 * order, so the pack, unpack, print and parse lists of a class must stay in step. The nested
 * namespace in the first block resolves to the same full namespace as the later blocks, so all
 * these classes share one namespace. DB_HERO_DATA adds helpers that read its flag bits, split its
 * dash-joined strings and look up static hero data.
 */
using System;

namespace TELRELIN.Network.Protocols
{
    //数据库协议
    #region DataBase

    namespace GameClient.GameServer
    {
        /// <summary>
        /// Map record whose uFlag holds weekday bits (FLAG_*) and whose cResetType holds one of the
        /// RESET_* values; it also carries six int64 fields for open, close, start, end and reset
        /// times.
        /// </summary>
        public class DB_ACTMAP_DATA : ProtocolBase
        {
            public long lUniqID = 0;
            public uint uMapID = 0;
            public uint uFlag = 0;
            public long lOpenTime = 0;
            public long lCloseTime = 0;
            public long lStartTime = 0;
            public long lEndTime = 0;

            #region Flag
            /// <summary>
            /// Each weekday uses its own bit, so days combine with OR; for example, Monday and
            /// Friday give 0x1 | 0x10 = 0x11.
            /// </summary>
            public const uint FLAG_MONDAY = 0x1;
            public const uint FLAG_TUESDAY = 0x2;
            public const uint FLAG_WEDNESDAY = 0x4;
            public const uint FLAG_THURSDAY = 0x8;
            public const uint FLAG_FRIDAY = 0x10;
            public const uint FLAG_SATURDAY = 0x20;
            public const uint FLAG_SUNDAY = 0x40;
            /// <summary>
            /// All seven day bits together: 0x1+0x2+0x4+0x8+0x10+0x20+0x40 = 0x7F.
            /// </summary>
            public const uint FLAG_WEEK = 0x7F;
            #endregion
            /// <summary>
            /// Starts as RESET_NONE (0); on the wire it is packed as a single byte, between
            /// lEndTime and lResetTime.
            /// </summary>
            public byte cResetType = RESET_NONE;
            #region ResetType
            public const byte RESET_NONE = 0;
            public const byte RESET_START = 1;
            public const byte RESET_OPEN = 2;
            #endregion
            public long lResetTime = 0;

            /// <summary>
            /// Setting ID here lets DefaultPack write the right type prefix when packID is true.
            /// </summary>
            public DB_ACTMAP_DATA() { ID = ProtocolID.DB_ACTMAP_DATA; }

            // default parameter packer
            public override void DefaultPack(bool packID)
            {
                // A fresh packer is used on every call, so Data is rebuilt from the current field
                // values and never appended to.
                BinaryPacker packer = new BinaryPacker();

                // The ID prefix is optional, so the receiver must pass the same choice as unpackID
                // to DefaultUnpack, or every later field is read four bytes off.
                if (packID) packer.PackU32((uint)ID);

                // PackMembers is virtual, so this call also writes the base class members ahead of
                // this class's own fields.
                PackMembers(ref packer);

                // Data holds the only result; nothing is returned to the caller.
                Data = packer.GetBuffer();
            }

            // pack members
            public override void PackMembers(ref BinaryPacker packer)
            {
                // Base members go first, and UnpackMembers reads them first too; putting the base
                // call after the fields would shift every offset.
                base.PackMembers(ref packer);

                // Field order and widths here (int64, uint32, uint32, four int64, byte, int64)
                // must match UnpackMembers and DefaultParse exactly.
                packer.Pack_int64(lUniqID);
                packer.Pack_uint32(uMapID);
                packer.Pack_uint32(uFlag);
                packer.Pack_int64(lOpenTime);
                packer.Pack_int64(lCloseTime);
                packer.Pack_int64(lStartTime);
                packer.Pack_int64(lEndTime);
                packer.Pack_byte(cResetType);
                packer.Pack_int64(lResetTime);
            }

            // default parameter unpacker
            public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
            {
                // The unpacker reads from UnpackData starting at its beginning.
                BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

                // Reads the four-byte prefix written by DefaultPack when packID was true; the
                // value is cast to ProtocolID without any range check.
                if (unpackID) ID = (ProtocolID)unpacker.GetU32();

                UnpackMembers(ref unpacker);

                // UnpackedIndex records how far the unpacker got, so a caller can see how many
                // bytes this message used inside a larger buffer.
                UnpackedIndex = unpacker.Index;
            }

            // unpack members
            public override void UnpackMembers(ref BinaryUnpacker Unpacker)
            {
                // Reads in the same order PackMembers wrote: base members first, then lUniqID
                // through lResetTime.
                base.UnpackMembers(ref Unpacker);

                lUniqID = Unpacker.Get_int64();
                uMapID = Unpacker.Get_uint32();
                uFlag = Unpacker.Get_uint32();
                lOpenTime = Unpacker.Get_int64();
                lCloseTime = Unpacker.Get_int64();
                lStartTime = Unpacker.Get_int64();
                lEndTime = Unpacker.Get_int64();
                cResetType = Unpacker.Get_byte();
                lResetTime = Unpacker.Get_int64();
            }

            // default to string
            public override string DefaultToString()
            {
                // Whatever the base class prints is wrapped in braces so that DefaultParse can
                // find it and skip past it.
                string content = base.DefaultToString();

                // With a base string "a,", the result so far is "{a,},"; when the base prints
                // nothing, no braces are added.
                if (content != string.Empty) content = '{' + content + "},";

                // Numbers are written in hex with a trailing comma each; a negative long such as
                // -1 prints as its two's complement, "ffffffffffffffff".
                content = content + lUniqID.ToString("x") + ",";
                content = content + uMapID.ToString("x") + ",";
                content = content + uFlag.ToString("x") + ",";
                content = content + lOpenTime.ToString("x") + ",";
                content = content + lCloseTime.ToString("x") + ",";
                content = content + lStartTime.ToString("x") + ",";
                content = content + lEndTime.ToString("x") + ",";
                content = content + cResetType.ToString("x") + ",";
                content = content + lResetTime.ToString("x") + ",";

                return content;
            }

            // default to parameter
            public override bool DefaultParse(ref string p)
            {
                // An empty string counts as success and leaves every field unchanged.
                if (p == string.Empty) return true;

                // A leading '{' marks a base-class section, which the base parser reads before
                // this class's own fields.
                if (p[0] == '{')
                {
                    p = p.Substring(1);
                    if (!base.DefaultParse(ref p)) return false;

                    // Skips to just after the first "},", which ends the base section, so parsing
                    // of this class's fields starts there.
                    int index = p.IndexOf("},");
                    if (index >= 0) p = p.Substring(index + 2);
                }

                // Each Parse helper consumes one field from p through ref; the first failure
                // returns false, and fields parsed before it keep their new values.
                if (!ParseLong(ref p, ref lUniqID)) return false;
                if (!ParseUInt(ref p, ref uMapID)) return false;
                if (!ParseUInt(ref p, ref uFlag)) return false;
                if (!ParseLong(ref p, ref lOpenTime)) return false;
                if (!ParseLong(ref p, ref lCloseTime)) return false;
                if (!ParseLong(ref p, ref lStartTime)) return false;
                if (!ParseLong(ref p, ref lEndTime)) return false;
                if (!ParseByte(ref p, ref cResetType)) return false;
                if (!ParseLong(ref p, ref lResetTime)) return false;

                return true;
            }
        };

        /// <summary>
        /// Save-point record for a login: a uint32 point value, then three byte/int64 pairs, each
        /// pairing a get flag with its time.
        /// </summary>
        public class DB_SAVEPOINT_DATA : ProtocolBase
        {
            /// <summary>
            /// A long here, unlike the string login_id of the C2M request classes below, so it is
            /// packed as int64.
            /// </summary>
            public long login_id = 0;
            public uint uSavePoint = 0;
            public byte cGetPoint1 = 0;
            public long lGetPoint1Time = 0;
            public byte cGetPoint2 = 0;
            public long lGetPoint2Time = 0;
            public byte cGetPoint3 = 0;
            public long lGetPoint3Time = 0;

            public DB_SAVEPOINT_DATA() { ID = ProtocolID.DB_SAVEPOINT_DATA; }

            // default parameter packer
            public override void DefaultPack(bool packID)
            {
                BinaryPacker packer = new BinaryPacker();

                if (packID) packer.PackU32((uint)ID);

                PackMembers(ref packer);

                Data = packer.GetBuffer();
            }

            // pack members
            public override void PackMembers(ref BinaryPacker packer)
            {
                base.PackMembers(ref packer);

                packer.Pack_int64(login_id);
                packer.Pack_uint32(uSavePoint);
                // The three pairs are interleaved on the wire (byte, int64, byte, int64, byte,
                // int64); UnpackMembers and DefaultParse follow the same order.
                packer.Pack_byte(cGetPoint1);
                packer.Pack_int64(lGetPoint1Time);
                packer.Pack_byte(cGetPoint2);
                packer.Pack_int64(lGetPoint2Time);
                packer.Pack_byte(cGetPoint3);
                packer.Pack_int64(lGetPoint3Time);
            }

            // default parameter unpacker
            public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
            {
                BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

                if (unpackID) ID = (ProtocolID)unpacker.GetU32();

                UnpackMembers(ref unpacker);

                UnpackedIndex = unpacker.Index;
            }

            // unpack members
            public override void UnpackMembers(ref BinaryUnpacker Unpacker)
            {
                base.UnpackMembers(ref Unpacker);

                login_id = Unpacker.Get_int64();
                // uSavePoint is read as uint32 right after the int64 login_id, matching
                // PackMembers.
                uSavePoint = Unpacker.Get_uint32();
                cGetPoint1 = Unpacker.Get_byte();
                lGetPoint1Time = Unpacker.Get_int64();
                cGetPoint2 = Unpacker.Get_byte();
                lGetPoint2Time = Unpacker.Get_int64();
                cGetPoint3 = Unpacker.Get_byte();
                lGetPoint3Time = Unpacker.Get_int64();
            }

            // default to string
            public override string DefaultToString()
            {
                string content = base.DefaultToString();

                if (content != string.Empty) content = '{' + content + "},";

                content = content + login_id.ToString("x") + ",";
                content = content + uSavePoint.ToString("x") + ",";
                // Byte fields are also printed in hex; for example, a value of 255 prints as "ff".
                content = content + cGetPoint1.ToString("x") + ",";
                content = content + lGetPoint1Time.ToString("x") + ",";
                content = content + cGetPoint2.ToString("x") + ",";
                content = content + lGetPoint2Time.ToString("x") + ",";
                content = content + cGetPoint3.ToString("x") + ",";
                content = content + lGetPoint3Time.ToString("x") + ",";

                return content;
            }

            // default to parameter
            public override bool DefaultParse(ref string p)
            {
                if (p == string.Empty) return true;

                if (p[0] == '{')
                {
                    p = p.Substring(1);
                    if (!base.DefaultParse(ref p)) return false;

                    int index = p.IndexOf("},");
                    if (index >= 0) p = p.Substring(index + 2);
                }

                if (!ParseLong(ref p, ref login_id)) return false;
                if (!ParseUInt(ref p, ref uSavePoint)) return false;
                if (!ParseByte(ref p, ref cGetPoint1)) return false;
                if (!ParseLong(ref p, ref lGetPoint1Time)) return false;
                if (!ParseByte(ref p, ref cGetPoint2)) return false;
                if (!ParseLong(ref p, ref lGetPoint2Time)) return false;
                if (!ParseByte(ref p, ref cGetPoint3)) return false;
                if (!ParseLong(ref p, ref lGetPoint3Time)) return false;

                return true;
            }
        };
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Server <--> Server
    /// <summary>
    /// Server-to-server request that carries only a string login_id; M2C_ReGetPatrolTeamData is the
    /// message that carries a team back.
    /// </summary>
    public class C2M_ReGetPatrolTeamData : ProtocolBase
    {
        public string login_id;

        public C2M_ReGetPatrolTeamData() { ID = ProtocolID.C2M_ReGetPatrolTeamData; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // Packed with Pack_string, so its wire length depends on the text, unlike the
            // fixed-width numeric fields.
            packer.Pack_string(login_id);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_string();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            // The string is added raw, with no escaping, followed by the comma separator.
            content = content + login_id + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            // ParseString reads the next field from p into login_id through ref.
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }

    };

    /// <summary>
    /// Carries an array of DB_HERO_DATA records; the elements are packed and parsed with
    /// DB_HERO_DATA's own member routines.
    /// </summary>
    public class M2C_ReGetPatrolTeamData : ProtocolBase
    {
        /// <summary>
        /// Starts as null until UnpackMembers or DefaultParse assigns it, or a caller sets it.
        /// </summary>
        public DB_HERO_DATA[] PatrolTeam = null;

        public M2C_ReGetPatrolTeamData() { ID = ProtocolID.M2C_ReGetPatrolTeamData; }
        #region DefaultPack

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // The whole array goes through PackArray as a single field after the base members.
            packer.PackArray(PatrolTeam);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // The element type is named here so that each element is rebuilt as DB_HERO_DATA.
            PatrolTeam = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            // ArrayToString renders the whole array as one field, followed by one separating
            // comma.
            content = content + ArrayToString(PatrolTeam) + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            // ParseArray assigns PatrolTeam through out, so the field is overwritten whenever this
            // line runs.
            if (!ParseArray<DB_HERO_DATA>(ref p, out PatrolTeam)) return false;

            return true;
        }
        #endregion

    };

    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region DataBase

    /// <summary>
    /// Hero record: numeric stats, dash-joined strings for equips, runes and fruit, and a uFlag bit
    /// set that places the hero in a battle or patrol slot.
    /// </summary>
    public class DB_HERO_DATA : ProtocolBase
    {
        public uint uID = 0;
        public long login_id = 0;
        public uint uLv = 0;
        /// <summary>
        /// Bits 0x1 to 0x80 mark battle slots 1 to 8, bits 0x100 to 0x8000 mark patrol slots 1 to
        /// 8, and bit 0x10000 is FLAG_FRIEND_BATTLE.
        /// </summary>
        public uint uFlag = 0;
        public uint uSkill = 0;
        /// <summary>
        /// Dash-joined list read by GetEquips, which needs at least three numeric parts, for
        /// example "10-20-30".
        /// </summary>
        public string pEquips = string.Empty;
        public uint uNum = 0;
        public string pRunes = string.Empty;
        public bool bCreateInviteID = false;
        public string pFruit = string.Empty;
        public long lAdvantureAP = 0;
        public uint uBoxTimes = 0;
        public uint uAdvantureApTimes = 0;

        #region Flag
        /// <summary>
        /// Battle slots take the low byte, one bit per slot, in order.
        /// </summary>
        public const uint FLAG_BATTLE1 = 0x00000001;
        public const uint FLAG_BATTLE2 = 0x00000002;
        public const uint FLAG_BATTLE3 = 0x00000004;
        public const uint FLAG_BATTLE4 = 0x00000008;
        public const uint FLAG_BATTLE5 = 0x00000010;
        public const uint FLAG_BATTLE6 = 0x00000020;
        public const uint FLAG_BATTLE7 = 0x00000040;
        public const uint FLAG_BATTLE8 = 0x00000080;

        /// <summary>
        /// Patrol slots take the second byte; Flag() maps these bits to the values 9 to 16.
        /// </summary>
        public const uint FLAG_PATROL1 = 0x00000100;
        public const uint FLAG_PATROL2 = 0x00000200;
        public const uint FLAG_PATROL3 = 0x00000400;
        public const uint FLAG_PATROL4 = 0x00000800;
        public const uint FLAG_PATROL5 = 0x00001000;
        public const uint FLAG_PATROL6 = 0x00002000;
        public const uint FLAG_PATROL7 = 0x00004000;
        public const uint FLAG_PATROL8 = 0x00008000;

        /// <summary>
        /// Bit 16 is set apart from the slot bits and is not checked by Flag().
        /// </summary>
        public const uint FLAG_FRIEND_BATTLE = 0x00010000;
        #endregion

        public DB_HERO_DATA() { ID = ProtocolID.DB_HERO_DATA; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_uint32(uID);
            packer.Pack_int64(login_id);
            packer.Pack_uint32(uLv);
            packer.Pack_uint32(uFlag);
            packer.Pack_uint32(uSkill);
            packer.Pack_string(pEquips);
            packer.Pack_uint32(uNum);
            packer.Pack_string(pRunes);
            // The boolean is packed with Pack_boolean between pRunes and pFruit, and must be read
            // back at the same position.
            packer.Pack_boolean(bCreateInviteID);
            packer.Pack_string(pFruit);
            packer.Pack_int64(lAdvantureAP);
            packer.Pack_uint32(uBoxTimes);
            packer.Pack_uint32(uAdvantureApTimes);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_int64();
            uLv = Unpacker.Get_uint32();
            uFlag = Unpacker.Get_uint32();
            uSkill = Unpacker.Get_uint32();
            pEquips = Unpacker.Get_string();
            uNum = Unpacker.Get_uint32();
            pRunes = Unpacker.Get_string();
            bCreateInviteID = Unpacker.Get_boolean();
            pFruit = Unpacker.Get_string();
            lAdvantureAP = Unpacker.Get_int64();
            uBoxTimes = Unpacker.Get_uint32();
            uAdvantureApTimes = Unpacker.Get_uint32();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + uID.ToString("x") + ",";
            content = content + login_id.ToString("x") + ",";
            content = content + uLv.ToString("x") + ",";
            content = content + uFlag.ToString("x") + ",";
            content = content + uSkill.ToString("x") + ",";
            content = content + pEquips + ",";
            content = content + uNum.ToString("x") + ",";
            content = content + pRunes + ",";

            // The boolean is printed as "1" or "0" rather than in hex, and ParseBool reads it back
            // at the same position.
            if (bCreateInviteID) content = content + "1,";
            else content = content + "0,";

            content = content + pFruit + ",";
            content = content + lAdvantureAP.ToString("x") + ",";
            content = content + uBoxTimes.ToString("x") + ",";
            content = content + uAdvantureApTimes.ToString("x") + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            if (!ParseUInt(ref p, ref uID)) return false;
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseUInt(ref p, ref uLv)) return false;
            if (!ParseUInt(ref p, ref uFlag)) return false;
            if (!ParseUInt(ref p, ref uSkill)) return false;
            if (!ParseString(ref p, ref pEquips)) return false;
            if (!ParseUInt(ref p, ref uNum)) return false;
            if (!ParseString(ref p, ref pRunes)) return false;
            // ParseBool reads the "1"/"0" field written by DefaultToString.
            if (!ParseBool(ref p, ref bCreateInviteID)) return false;
            if (!ParseString(ref p, ref pFruit)) return false;
            if (!ParseLong(ref p, ref lAdvantureAP)) return false;
            if (!ParseUInt(ref p, ref uBoxTimes)) return false;
            if (!ParseUInt(ref p, ref uAdvantureApTimes)) return false;
            return true;
        }

        /// <summary>
        /// Cache for HeroData; stays null until the getter first finds data.
        /// </summary>
        protected TELRELIN.GameData._HERODATA_ m_HeroData = null;
        /// <summary>
        /// Lazily looks up static hero data keyed by uID. A null result is not cached, so later
        /// reads retry the lookup; once a value is found it is kept even if uID is reassigned
        /// later, for example by UnpackMembers.
        /// </summary>
        public TELRELIN.GameData._HERODATA_ HeroData
        {
            get
            {
                // The lookup runs only while the cache is empty, so repeated reads do not query
                // the table again.
                if (m_HeroData == null)
                    m_HeroData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._HERODATA_>.GetData(uID);

                return m_HeroData;
            }
        }

        /// <summary>
        /// Turns uFlag into a slot number: 1 to 8 for the lowest set battle bit, otherwise 9 to 16
        /// for the lowest set patrol bit, otherwise 0. Only one slot is reported; for uFlag = 0x204
        /// both BATTLE3 (0x4) and PATROL2 (0x200) are set, and the result is 3.
        /// </summary>
        public uint Flag()
        {
            // Checks run from the lowest bit up, and the first match returns, so battle slots win
            // over patrol slots.
            if ((uFlag & FLAG_BATTLE1) != 0) return 1;
            if ((uFlag & FLAG_BATTLE2) != 0) return 2;
            if ((uFlag & FLAG_BATTLE3) != 0) return 3;
            if ((uFlag & FLAG_BATTLE4) != 0) return 4;
            if ((uFlag & FLAG_BATTLE5) != 0) return 5;
            if ((uFlag & FLAG_BATTLE6) != 0) return 6;
            if ((uFlag & FLAG_BATTLE7) != 0) return 7;
            if ((uFlag & FLAG_BATTLE8) != 0) return 8;
            // Patrol slots continue the numbering after the eight battle slots, so PATROL1 gives 9
            // and PATROL8 gives 16.
            if ((uFlag & FLAG_PATROL1) != 0) return 9;
            if ((uFlag & FLAG_PATROL2) != 0) return 10;
            if ((uFlag & FLAG_PATROL3) != 0) return 11;
            if ((uFlag & FLAG_PATROL4) != 0) return 12;
            if ((uFlag & FLAG_PATROL5) != 0) return 13;
            if ((uFlag & FLAG_PATROL6) != 0) return 14;
            if ((uFlag & FLAG_PATROL7) != 0) return 15;
            if ((uFlag & FLAG_PATROL8) != 0) return 16;

            // Reached when no battle or patrol bit is set, including when only FLAG_FRIEND_BATTLE
            // is set.
            return 0;
        }

        /// <summary>
        /// Splits pEquips on '-' and parses the first three parts as decimal longs; "10-20-30-40"
        /// gives [10, 20, 30], and parts after the third are ignored.
        /// </summary>
        public long[] GetEquips()
        {
            // With fewer than three parts, the loop below throws IndexOutOfRangeException; a part
            // that is not a valid integer makes long.Parse throw FormatException.
            string[] dataStr = pEquips.Split(new char[] { '-' });
            long[] equips = new long[3];
            // The count is fixed at three whatever the string holds, so the returned array always
            // has length 3.
            for (int i = 0; i < 3; i++)
                equips[i] = long.Parse(dataStr[i]);
            return equips;
        }

        /// <summary>
        /// Same three-part decimal parse as GetEquips, applied to pRunes; for example "1-2-3" gives
        /// [1, 2, 3].
        /// </summary>
        public long[] GetRunes()
        {
            string[] dataStr = pRunes.Split(new char[] { '-' });
            long[] runes = new long[3];
            for (int i = 0; i < 3; i++)
                runes[i] = long.Parse(dataStr[i]);
            return runes;
        }

        /// <summary>
        /// Same three-part decimal parse as GetEquips, applied to pFruit, with the same exceptions
        /// on short or non-numeric input.
        /// </summary>
        public long[] GetFruits()
        {
            string[] dataStr = pFruit.Split(new char[] { '-' });
            long[] fruits = new long[3];
            for (int i = 0; i < 3; i++)
                fruits[i] = long.Parse(dataStr[i]);
            return fruits;
        }

        /// <summary>
        /// Builds a new DB_ADVANTUREAP_DATA from this hero's uID, login_id and lAdvantureAP; the
        /// two objects share no state afterwards.
        /// </summary>
        public TELRELIN.Network.Protocols.GameClient.GameServer.DB_ADVANTUREAP_DATA GetAdvantureData()
        {
            TELRELIN.Network.Protocols.GameClient.GameServer.DB_ADVANTUREAP_DATA advantureData = new DB_ADVANTUREAP_DATA();
            advantureData.uID = uID;
            advantureData.login_id = login_id;
            // Only these three fields are copied; uBoxTimes and uAdvantureApTimes are not carried
            // over.
            advantureData.lAdvantureAP = lAdvantureAP;

            return advantureData;
        }
    };

    /// <summary>
    /// Small record with a hero uID, an int64 login_id and an AP amount, usually filled by
    /// DB_HERO_DATA.GetAdvantureData.
    /// </summary>
    public class DB_ADVANTUREAP_DATA : ProtocolBase
    {
        public uint uID = 0;
        public long login_id = 0;
        public long lAdvantureAP = 0;

        public DB_ADVANTUREAP_DATA() { ID = ProtocolID.DB_ADVANTUREAP_DATA; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // Wire layout after the base members: uint32, int64, int64, matching UnpackMembers and
            // DefaultParse.
            packer.Pack_uint32(uID);
            packer.Pack_int64(login_id);
            packer.Pack_int64(lAdvantureAP);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_int64();
            lAdvantureAP = Unpacker.Get_int64();

        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + uID.ToString("x") + ",";
            content = content + login_id.ToString("x") + ",";
            content = content + lAdvantureAP.ToString("x") + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            if (!ParseUInt(ref p, ref uID)) return false;
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseLong(ref p, ref lAdvantureAP)) return false;
            return true;
        }
    }

    /// <summary>
    /// Request to put hero NewHero at position cIndex, for the player identified by the string
    /// login_id.
    /// </summary>
    public class C2M_ChangeBattleTeam : ProtocolBase
    {
        public uint NewHero = 0;
        public byte cIndex = 0;
        public string login_id;

        public C2M_ChangeBattleTeam() { ID = ProtocolID.C2M_ChangeBattleTeam; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // cIndex is packed as a single byte, so positions are limited to 0 to 255 on the wire.
            packer.Pack_uint32(NewHero);
            packer.Pack_byte(cIndex);
            packer.Pack_string(login_id);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            NewHero = Unpacker.Get_uint32();
            cIndex = Unpacker.Get_byte();
            login_id = Unpacker.Get_string();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + NewHero.ToString("x") + ",";
            content = content + cIndex.ToString("x") + ",";
            content = content + login_id + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            if (!ParseUInt(ref p, ref NewHero)) return false;
            if (!ParseByte(ref p, ref cIndex)) return false;
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }

    /// <summary>
    /// Request carrying a hero id and a string login_id, packed in that order.
    /// </summary>
    public class C2M_SetHeadHero : ProtocolBase
    {
        public uint uHeroID = 0;
        public string login_id;

        public C2M_SetHeadHero() { ID = ProtocolID.C2M_SetHeadHero; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_uint32(uHeroID);
            packer.Pack_string(login_id);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uHeroID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + uHeroID.ToString("x") + ",";
            content = content + login_id + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            if (!ParseUInt(ref p, ref uHeroID)) return false;
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }

    /// <summary>
    /// Request of four strings, packed, printed and parsed in the order login_id, acc_id,
    /// invite_id, password.
    /// </summary>
    public class C2M_CreateReloadNumber : ProtocolBase
    {
        public string login_id;
        public string acc_id;
        public string invite_id;
        public string password;

        public C2M_CreateReloadNumber() { ID = ProtocolID.C2M_CreateReloadNumber; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // All four fields use Pack_string, so the message has no fixed-width part after the
            // base members.
            packer.Pack_string(login_id);
            packer.Pack_string(acc_id);
            packer.Pack_string(invite_id);
            packer.Pack_string(password);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_string();
            acc_id = Unpacker.Get_string();
            invite_id = Unpacker.Get_string();
            password = Unpacker.Get_string();
        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + login_id + ",";
            content = content + acc_id + ",";
            content = content + invite_id + ",";
            // Every string is added to the text form as it is, password included, each followed by
            // a comma.
            content = content + password + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            if (!ParseString(ref p, ref login_id)) return false;
            if (!ParseString(ref p, ref acc_id)) return false;
            if (!ParseString(ref p, ref invite_id)) return false;
            if (!ParseString(ref p, ref password)) return false;
            return true;
        }
    };

    /// <summary>
    /// Request carrying a stage id and a string login_id, in that order on the wire and in the text
    /// form.
    /// </summary>
    public class C2M_BuyStageBattleTimes : ProtocolBase
    {
        public uint uStageID = 0;
        public string login_id;

        public C2M_BuyStageBattleTimes() { ID = ProtocolID.C2M_BuyStageBattleTimes; }

        // default parameter packer
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID) packer.PackU32((uint)ID);

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // pack members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // uStageID is packed as a uint32 before the variable-length login_id string.
            packer.Pack_uint32(uStageID);
            packer.Pack_string(login_id);
        }

        // default parameter unpacker
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID) ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        // unpack members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uStageID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();

        }

        // default to string
        public override string DefaultToString()
        {
            string content = base.DefaultToString();

            if (content != string.Empty) content = '{' + content + "},";

            content = content + uStageID.ToString("x") + ",";
            content = content + login_id + ",";

            return content;
        }

        // default to parameter
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }

            // The same order as DefaultToString: the hex stage id first, then the login_id string.
            if (!ParseUInt(ref p, ref uStageID)) return false;
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }
    #endregion
}
