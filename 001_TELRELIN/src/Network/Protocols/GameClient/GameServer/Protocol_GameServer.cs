/*
 * Defines message types that travel between game services, each able to turn its public fields
 * into bytes, read them back, and render or parse a comma-separated text form. Each class sets its
 * own ProtocolID in the parameterless constructor. PackMembers and UnpackMembers walk the fields
 * in one fixed order, and DefaultToString and DefaultParse use that same order. To send, a caller
 * fills the fields, calls DefaultPack and takes Data; the receiver calls DefaultUnpack with the
 * same ID flag. DB_QUESTCONDITION_DATA is also carried inside three other messages, packed and
 * unpacked with no ID of its own.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Carries an int64 lAid followed by a string pName, in that order both on the wire and in
    /// text.
    /// </summary>
    public class MemberObj : ProtocolBase
    {
        public long lAid;
        public string pName;
        
        public MemberObj()
        {
            // Setting ID here means every construction path, including the two-argument
            // constructor chained through this(), has the right ID before DefaultPack may write
            // it.
            this.ID = ProtocolID.MemberObj;
        }

        /// <summary>
        /// This constructor sets the two fields after the parameterless constructor has set ID.
        /// </summary>
        public MemberObj(long t_lAid,string t_pName) : this()
        {
            this.lAid = t_lAid;
            this.pName = t_pName;
        }

        /// <summary>
        /// Builds a fresh BinaryPacker on each call, so Data holds only this call's output; packing
        /// twice replaces Data rather than appending.
        /// </summary>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            // The optional 4-byte-typed ID prefix comes before any member; the reader must pass
            // the same value as unpackID or every later field is read from the wrong offset.
            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        /// <summary>
        /// Base members go first, then lAid, then pName; this order is the wire layout and must
        /// match UnpackMembers exactly.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.lAid);
            packer.Pack_string(this.pName);
        }

        /// <summary>
        /// Reads from the start of UnpackData; when unpackID is true the first value read is the
        /// ID, which overwrites the one the constructor set.
        /// </summary>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex keeps the unpacker position after the last field, so a caller can tell
            // how much of the buffer this message consumed.
            this.UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// Reads base members and then lAid and pName in the order PackMembers wrote them; a
        /// reorder on one side only shifts all later values.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.lAid = Unpacker.Get_int64();
            this.pName = Unpacker.Get_string();
        }

        /// <summary>
        /// Text form is the base text in braces (only when it is not empty) followed by each field
        /// and a trailing comma; with an empty base, lAid 255 and pName "abc" give "ff,abc,".
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            // "x" writes lowercase hex with no prefix, and a negative long shows its
            // two's-complement bits, so -1 becomes "ffffffffffffffff".
            str = str + this.lAid.ToString("x") + ",";
            str = str + this.pName + ",";
            return str;
        }

        /// <summary>
        /// Reverses DefaultToString on the ref string, consuming text as it goes; returns false as
        /// soon as a field fails to parse, with earlier fields already assigned.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves every field as it was.
            if (p == string.Empty)
                return true;

            // A leading brace marks a base section: the brace is dropped, the base parses its
            // part, and then the text up to and including the first "}," is skipped.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // Fields are parsed in the order DefaultToString wrote them, lAid then pName.
            if (!ParseLong(ref p, ref this.lAid)) return false;
            if (!ParseString(ref p, ref this.pName)) return false;
            return true;
        }
    }

    /// <summary>
    /// Carries a signed login_id followed by an unsigned EndPointID.
    /// </summary>
    public class M2A_GetQuestConditionData : ProtocolBase
    {
        public long login_id;
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;
        public M2A_GetQuestConditionData()
        {
            this.ID = ProtocolID.M2A_GetQuestConditionData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            // The packer writes base members first and then this class's two fields, so the output
            // is the optional ID, base data, login_id, EndPointID.
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            // EndPointID is packed as unsigned 64-bit, and UnpackMembers must read it with the
            // matching unsigned getter.
            packer.Pack_uint64(this.EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            // Recorded so a caller can find where this message's bytes end within a larger buffer.
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            this.EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            // With an empty base, login_id 4096 and EndPointID 16 give "1000,10,".
            str = str + this.login_id.ToString("x") + ",";
            str = str + this.EndPointID.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // login_id goes through ParseLong and EndPointID through ParseULong, matching their
            // signed and unsigned types.
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            return true;
        }
    }

    /// <summary>
    /// Has the same fields, types and order as M2A_GetQuestConditionData; only the ID differs, so
    /// when unpackID is false the bytes alone do not show which of the two was sent.
    /// </summary>
    public class M2A_GetQuestData : ProtocolBase
    {
        public long login_id;
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;
        public M2A_GetQuestData()
        {
            this.ID = ProtocolID.M2A_GetQuestData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            // Without this prefix the buffer starts directly with base members, and the receiver
            // must already know the message type.
            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            packer.Pack_uint64(this.EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            // Index after the last field read, kept for callers that process several messages in
            // one buffer.
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            // EndPointID is read last because PackMembers wrote it last.
            this.EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            str = str + this.login_id.ToString("x") + ",";
            // Both fields go out as hex, so a parser must read them back as hex rather than
            // decimal.
            str = str + this.EndPointID.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // A failure on login_id returns before EndPointID is touched, leaving it at its
            // previous value.
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            return true;
        }
    }

    /// <summary>
    /// Holds a signed login_id followed by thirteen unsigned 32-bit counters, in the order listed
    /// here.
    /// </summary>
    public class DB_QUESTCONDITION_DATA : ProtocolBase
    {
        public long login_id;
        public uint uBattleTimes;
        public uint uFindRuneTimes;
        public uint uFindItemTimes;
        public uint uEatTimes;
        public uint uRegistration;
        public uint uSummonTimes;
        public uint uLearnSkillTimes;
        public uint uComposeTimes;
        public uint uStrengtheningTimes;
        public uint uHeroRankUpTimes;
        public uint uPushTimes;
        public uint uMoldTimes;
        public uint uBlackMarketTime;


        public DB_QUESTCONDITION_DATA()
        {
            this.ID = ProtocolID.DB_QUESTCONDITION_DATA;
        }

        /// <summary>
        /// Besides being sent alone with its ID, this record is packed inside other messages, where
        /// they pass false for the ID on both the packing and unpacking side.
        /// </summary>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        /// <summary>
        /// The thirteen counters follow login_id in declaration order; a new counter has to take
        /// the same slot in PackMembers, UnpackMembers, DefaultToString and DefaultParse.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            packer.Pack_uint32(this.uBattleTimes);
            packer.Pack_uint32(this.uFindRuneTimes);
            packer.Pack_uint32(this.uFindItemTimes);
            packer.Pack_uint32(this.uEatTimes);
            packer.Pack_uint32(this.uRegistration);
            packer.Pack_uint32(this.uSummonTimes);
            packer.Pack_uint32(this.uLearnSkillTimes);
            packer.Pack_uint32(this.uComposeTimes);
            packer.Pack_uint32(this.uStrengtheningTimes);
            packer.Pack_uint32(this.uHeroRankUpTimes);
            packer.Pack_uint32(this.uPushTimes);
            packer.Pack_uint32(this.uMoldTimes);
            // uBlackMarketTime is the last field on the wire, so data added after it would come
            // after this value.
            packer.Pack_uint32(this.uBlackMarketTime);
            
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// Reads login_id and then the counters in packing order; one missing or extra read shifts
        /// every later counter.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            this.uBattleTimes = Unpacker.Get_uint32();
            this.uFindRuneTimes = Unpacker.Get_uint32();
            this.uFindItemTimes = Unpacker.Get_uint32();
            this.uEatTimes = Unpacker.Get_uint32();
            this.uRegistration = Unpacker.Get_uint32();
            this.uSummonTimes = Unpacker.Get_uint32();
            this.uLearnSkillTimes = Unpacker.Get_uint32();
            this.uComposeTimes = Unpacker.Get_uint32();
            this.uStrengtheningTimes = Unpacker.Get_uint32();
            this.uHeroRankUpTimes = Unpacker.Get_uint32();
            this.uPushTimes = Unpacker.Get_uint32();
            this.uMoldTimes = Unpacker.Get_uint32();
            this.uBlackMarketTime = Unpacker.Get_uint32();
            
            
        }

        /// <summary>
        /// Produces fourteen comma-terminated hex fields after any braced base text; with an empty
        /// base, login_id 1 and every counter 0 gives "1," followed by "0," thirteen times.
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            str = str + this.login_id.ToString("x") + ",";
            str = str + this.uBattleTimes.ToString("x") + ",";
            str = str + this.uFindRuneTimes.ToString("x") + ",";
            str = str + this.uFindItemTimes.ToString("x") + ",";
            str = str + this.uEatTimes.ToString("x") + ",";
            str = str + this.uRegistration.ToString("x") + ",";
            str = str + this.uSummonTimes.ToString("x") + ",";
            str = str + this.uLearnSkillTimes.ToString("x") + ",";
            str = str + this.uComposeTimes.ToString("x") + ",";
            str = str + this.uStrengtheningTimes.ToString("x") + ",";
            str = str + this.uHeroRankUpTimes.ToString("x") + ",";
            str = str + this.uPushTimes.ToString("x") + ",";
            str = str + this.uMoldTimes.ToString("x") + ",";
            // A counter at uint.MaxValue is written as "ffffffff".
            str = str + this.uBlackMarketTime.ToString("x") + ",";
            return str;
        }

        /// <summary>
        /// Stops at the first counter that fails; counters before it keep their new values and
        /// those after keep their old ones.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // Order here matches DefaultToString exactly: login_id, then the counters from
            // uBattleTimes to uBlackMarketTime.
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseUInt(ref p, ref this.uBattleTimes)) return false;
            if (!ParseUInt(ref p, ref this.uFindRuneTimes)) return false;
            if (!ParseUInt(ref p, ref this.uFindItemTimes)) return false;
            if (!ParseUInt(ref p, ref this.uEatTimes)) return false;
            if (!ParseUInt(ref p, ref this.uRegistration)) return false;
            if (!ParseUInt(ref p, ref this.uSummonTimes)) return false;
            if (!ParseUInt(ref p, ref this.uLearnSkillTimes)) return false;
            if (!ParseUInt(ref p, ref this.uComposeTimes)) return false;
            if (!ParseUInt(ref p, ref this.uStrengtheningTimes)) return false;
            if (!ParseUInt(ref p, ref this.uHeroRankUpTimes)) return false;
            if (!ParseUInt(ref p, ref this.uPushTimes)) return false;
            if (!ParseUInt(ref p, ref this.uMoldTimes)) return false;
            if (!ParseUInt(ref p, ref this.uBlackMarketTime)) return false;
            return true;
        }
    }
    /// <summary>
    /// Pairs a connection EndPointID with a nested DB_QUESTCONDITION_DATA, EndPointID first.
    /// </summary>
    public class A2M_GiveQuestConditionData : ProtocolBase
    {
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;
        /// <summary>
        /// Nested record packed without its own ID; it must be non-null for DefaultToString, which
        /// calls its ToString.
        /// </summary>
        public DB_QUESTCONDITION_DATA ConditionData;

        public A2M_GiveQuestConditionData()
        {
            this.ID = ProtocolID.A2M_GiveQuestConditionData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint64(this.EndPointID);
            // Passing false means no ID is written for the nested record, so its members follow
            // EndPointID directly.
            packer.PackProtocolBase(this.ConditionData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.EndPointID = Unpacker.Get_uint64();
            // The type argument picks which class reads the nested bytes, because no ID was
            // written for it to choose by.
            this.ConditionData = Unpacker.GetProtocolBase<DB_QUESTCONDITION_DATA>(false);

            
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            str = str + this.EndPointID.ToString("x") + ",";
            // Nested text is wrapped in braces and followed by a comma; a null ConditionData
            // throws NullReferenceException here.
            str = str + "{" + this.ConditionData.ToString() + "},";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            // ParseProtocol creates ConditionData through its out parameter, so whatever object it
            // held before is replaced.
            if (!ParseProtocol<DB_QUESTCONDITION_DATA>(ref p, out this.ConditionData)) return false;
            return true;
        }
    }

    /// <summary>
    /// Carries a connection EndPointID followed by an array of uint values named Quest.
    /// </summary>
    public class A2M_GiveQuestData : ProtocolBase
    {
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;
        public uint[] Quest;

        public A2M_GiveQuestData()
        {
            this.ID = ProtocolID.A2M_GiveQuestData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint64(this.EndPointID);
            // The array follows EndPointID; its length encoding is left to PackArray, and
            // GetArray_uint32 has to read it the same way.
            packer.PackArray(this.Quest);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.EndPointID = Unpacker.Get_uint64();
            // Unpacking creates the array anew, so the receiver gets the elements as sent rather
            // than an existing array.
            this.Quest = Unpacker.GetArray_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            str = str + this.EndPointID.ToString("x") + ",";
            // ArrayToString renders the array as one text field, and ParseArray in DefaultParse
            // reads it back.
            str = str + ArrayToString(this.Quest) + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            // ParseArray assigns Quest through an out parameter, so the old array is replaced
            // whenever it runs.
            if (!ParseArray(ref p, out this.Quest)) return false;
            return true;
        }
    }

    /// <summary>
    /// Carries only a nested DB_QUESTCONDITION_DATA; the player is identified by the login_id
    /// inside that record.
    /// </summary>
    public class M2A_SaveQuestConditionData : ProtocolBase
    {
       public DB_QUESTCONDITION_DATA ConditionData;

        public M2A_SaveQuestConditionData()
        {
            this.ID = ProtocolID.M2A_SaveQuestConditionData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // No ID is written for the nested record, so the bytes after the base members are its
            // fields alone.
            packer.PackProtocolBase(this.ConditionData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // Reading with false matches the false used in PackMembers; the nested record has no
            // ID to read.
            this.ConditionData = Unpacker.GetProtocolBase<DB_QUESTCONDITION_DATA>(false);
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            // The whole text form is the nested record in braces plus a comma, after any base
            // section.
            str = str + "{" + this.ConditionData.ToString() + "},";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // ParseProtocol builds a new DB_QUESTCONDITION_DATA and assigns it through the out
            // parameter.
            if (!ParseProtocol<DB_QUESTCONDITION_DATA>(ref p, out this.ConditionData)) return false;
            return true;
        }

    }

    /// <summary>
    /// Same layout as M2A_SaveQuestConditionData, only the nested record, but with its own ID, so
    /// the two differ only by that ID.
    /// </summary>
    public class M2C_GiveQuestConditionData : ProtocolBase
    {
        public DB_QUESTCONDITION_DATA ConditionData;

        public M2C_GiveQuestConditionData()
        {
            this.ID = ProtocolID.M2C_GiveQuestConditionData;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Packing false keeps the nested record's ID off the wire, matching GetProtocolBase
            // with false in UnpackMembers.
            packer.PackProtocolBase(this.ConditionData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            this.ConditionData = Unpacker.GetProtocolBase<DB_QUESTCONDITION_DATA>(false);
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString(); 
            if (str != string.Empty)
                str = "{" + str + "},";

            // ConditionData has to be set before calling this, because ToString is called on it
            // directly.
            str = str + "{" + this.ConditionData.ToString() + "},";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseProtocol<DB_QUESTCONDITION_DATA>(ref p, out this.ConditionData)) return false;
            return true;
        }

    }

    /// <summary>
    /// Carries a signed login_id followed by an unsigned 32-bit uQuestID.
    /// </summary>
    public class M2A_SaveQuest : ProtocolBase
    {

        public long          login_id;
        public uint          uQuestID;

        public M2A_SaveQuest()
        {
            this.ID = ProtocolID.M2A_SaveQuest;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));
            
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            // uQuestID is packed as unsigned 32-bit, so values above int.MaxValue travel
            // unchanged.
            packer.Pack_uint32(this.uQuestID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            // Read order matches PackMembers: login_id first, then uQuestID.
            this.uQuestID = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
                str = "{" + str + "},";
            str = str + this.login_id.ToString("x") + ",";
            // With an empty base, login_id 10 and uQuestID 300 give "a,12c,".
            str = str + this.uQuestID.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseLong(ref p, ref this.login_id)) return false;
            // uQuestID goes through ParseUInt, matching its unsigned 32-bit type.
            if (!ParseUInt(ref p, ref this.uQuestID)) return false;
            return true;
        }


    }


    /// <summary>
    /// Carries two string invite IDs and a uFlag, strings first on the wire and in text.
    /// </summary>
    public class DB_FRIEND_DATA : ProtocolBase
    {
        /// <summary>
        /// Flag : 是否是好友 1 ： 不是好友 0：好友
        /// </summary>
        public const uint FLAG_NOT_FRIEND = 1;

        /// <summary>
        /// Packed as a string, unlike the numeric login_id fields of other messages here.
        /// </summary>
        public string pInviteID;
        //被邀请方的邀请ID
        public string pAreInviteToInviteID;
        /// <summary>
        /// Raw flag value, compared against FLAG_NOT_FRIEND for its meaning.
        /// </summary>
        public uint uFlag;

        public DB_FRIEND_DATA()
        {
            this.ID = ProtocolID.DB_FRIEND_DATA;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Both strings are packed before uFlag, so the unpacker reads two strings and then the
            // uint.
            packer.Pack_string(this.pInviteID);
            packer.Pack_string(this.pAreInviteToInviteID);
            packer.Pack_uint32(this.uFlag);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.pInviteID = Unpacker.Get_string();
            this.pAreInviteToInviteID = Unpacker.Get_string();
            // uFlag is read last because it is packed last.
            this.uFlag = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
                str = "{" + str + "},";
            // Strings are written as they are, not as hex, and each is followed by a comma.
            str = str + this.pInviteID + ",";
            str = str + this.pAreInviteToInviteID + ",";
            str = str + this.uFlag.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseString(ref p, ref this.pInviteID)) return false;
            if (!ParseString(ref p, ref this.pAreInviteToInviteID)) return false;
            // The text order, two strings then uFlag, matches DefaultToString.
            if (!ParseUInt(ref p, ref this.uFlag)) return false;
            return true;
        }

    }

    /// <summary>
    /// Carries a connection EndPointID followed by a signed 64-bit lCreateTime.
    /// </summary>
    public class A2M_OpenHeroWnd : ProtocolBase
    {
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;
        public long lCreateTime;

        public A2M_OpenHeroWnd()
        {
            this.ID = ProtocolID.A2M_OpenHeroWnd;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint64(this.EndPointID);
            // lCreateTime is packed as signed 64-bit after EndPointID; the reader must read the
            // unsigned value first.
            packer.Pack_int64(this.lCreateTime);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.EndPointID = Unpacker.Get_uint64();
            // Read order mirrors PackMembers: EndPointID, then lCreateTime.
            this.lCreateTime = Unpacker.Get_int64();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
                str = "{" + str + "},";
            str = str + this.EndPointID.ToString("x") + ",";
            // Like the other numbers here, lCreateTime is written as hex, and a negative value
            // shows as 16 hex digits.
            str = str + this.lCreateTime.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            // Parsed as signed because lCreateTime is a long, while EndPointID before it is parsed
            // as unsigned.
            if (!ParseLong(ref p, ref this.lCreateTime)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a single login_id, which here is a string rather than the long used by the
    /// server-side messages.
    /// </summary>
    public class C2M_GetRandomFriend : ProtocolBase
    {
        public string login_id;

        public C2M_GetRandomFriend()
        {
            this.ID = ProtocolID.C2M_GetRandomFriend;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id is packed as a string, so the receiver must read it with the string getter,
            // not as int64.
            packer.Pack_string(this.login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads the one string field that PackMembers wrote.
            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
                str = "{" + str + "},";
            // The string is written as it is, followed by a comma.
            str = str + this.login_id + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            // ParseString reads the one field that DefaultToString wrote.
            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
       
    }

    /// <summary>
    /// Carries a signed login_id, an array of invite ID strings, and a connection EndPointID;
    /// unlike the other messages here that have EndPointID, this one packs it last.
    /// </summary>
    public class M2A_GetRandomFriend : ProtocolBase
    {
        public long login_id;
        public string[] pInviteIDs;
        /// <summary>
        /// EndPointID 玩家的连接ID
        /// </summary>
        public ulong EndPointID;

        public M2A_GetRandomFriend()
        {
            this.ID = ProtocolID.M2A_GetRandomFriend;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
                packer.PackU32((uint)(this.ID));

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            // The string array sits between login_id and EndPointID, so EndPointID cannot be read
            // until the whole array has been read.
            packer.PackArray(this.pInviteIDs);
            packer.Pack_uint64(this.EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)(unpacker.GetU32());

            this.UnpackMembers(ref unpacker);
            this.UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            this.pInviteIDs = Unpacker.GetArray_string();
            // EndPointID comes last, matching its place in PackMembers.
            this.EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
                str = "{" + str + "},";
            str = str + this.login_id.ToString("x") + ",";
            // The array becomes one text field through ArrayToString, between the two hex numbers.
            str = str + ArrayToString(this.pInviteIDs) + ",";
            str = str + this.EndPointID.ToString("x") + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0)
                    p = p.Substring(index + 2);
            }

            if (!ParseLong(ref p, ref this.login_id)) return false;
            // ParseArray has to consume exactly the array text so that ParseULong then starts at
            // EndPointID.
            if (!ParseArray(ref p, out this.pInviteIDs)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            return true;
        }
    }

}
