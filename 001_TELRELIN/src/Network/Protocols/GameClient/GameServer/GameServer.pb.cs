/*
 * Defines network messages that each carry a fixed set of fields and convert them both to a binary
 * buffer and to a comma-separated text form. Each constructor sets the protocol ID. DefaultPack
 * creates a BinaryPacker, writes the ID as a 32-bit value when packID is true, lets PackMembers
 * append the base fields and then the class's own fields, and stores the buffer in Data.
 * DefaultUnpack reverses this: it reads the ID only when asked, fills the fields through
 * UnpackMembers in the order they were written, and saves the reader position in UnpackedIndex.
 * DefaultToString and DefaultParse handle text the same way, with base fields inside a leading
 * brace pair followed by each own field ending in a comma.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5505:A2M_RequestAchievementData [Atlas->Master]
    /// <summary>
    /// Carries a 64-bit endpoint number followed by an array of 32-bit values. The binary body, the
    /// text form and the parse order all put EndPointID first and the array second.
    /// </summary>
    public class A2M_RequestAchievementData : ProtocolBase
    {
        public A2M_RequestAchievementData()
        {
            // DefaultPack writes the ID assigned here first when packID is true, so every class
            // sets its own value before it can be packed.
            ID = ProtocolID.A2M_RequestAchievementData;
        }

        #region object members
        public UInt64 EndPointID;
        public UInt32[] Achievement;
        #endregion

        #region Pack/Unpack code section

        /// <summary>
        /// A buffer packed with packID false must be unpacked with unpackID false. Otherwise one
        /// side treats the leading 32 bits as the ID and the other treats them as the start of
        /// EndPointID, and every later field shifts.
        /// </summary>
        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            // Each call creates a new packer and replaces Data, so calling it again rebuilds the
            // buffer from the current field values instead of appending to the old one.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base fields are written before this class's fields. UnpackMembers also calls its
            // base first, which keeps the read order the same as the write order.
            base.PackMembers(ref packer);
            packer.Pack_uint64(EndPointID);
            // The array is written last and read last by GetArray_uint32. A field added after it
            // must be added after the array read too.
            packer.PackArray(Achievement);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            // The value read here is not compared with the ID set in the constructor. The field
            // simply takes the first 32-bit value in the buffer.
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            // Stores the unpacker's position after the last field, which is the point where
            // reading of this message stopped.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            EndPointID = Unpacker.Get_uint64();
            Achievement = Unpacker.GetArray_uint32();
        }
        #endregion

        #region ToString/Parse code section
        /// <summary>
        /// Builds the text form. With empty base text and EndPointID 4096, the output begins
        /// "1000," and then adds whatever ArrayToString returns plus a comma. Every field, the last
        /// included, ends with a comma.
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            // The base text is wrapped as "{base}," only when it is non-empty, so DefaultParse can
            // use a leading brace to tell whether base fields are present.
            if (str != string.Empty) str = "{" + str + "},";
            // ToString("x") writes lower-case hex with no prefix, so the text form of a number is
            // not decimal.
            str += EndPointID.ToString("x") + ",";
            str += ArrayToString(Achievement) + ",";
            return str;
        }

        /// <summary>
        /// Consumes p from the front and returns false at the first field that fails. Fields parsed
        /// before the failure keep their new values.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves every field unchanged, including any
            // left from an earlier unpack or parse.
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                // Drops the opening brace so base.DefaultParse starts at the first base field.
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                // Skips past the first "}," found after the base parse, which discards those two
                // characters and anything the base left in front of them. If none is found, p
                // stays as the base left it.
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            if (!ParseULong(ref p, ref EndPointID)) return false;
            if (!ParseArray(ref p, out Achievement)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5506:M2C_RequestAchievementData [Master->Client]
    /// <summary>
    /// Holds only an array of 32-bit values. After the optional ID, the binary body is just that
    /// array, and the text form is the array text followed by a comma.
    /// </summary>
    public class M2C_RequestAchievementData : ProtocolBase
    {
        public M2C_RequestAchievementData()
        {
            // This message has a different ID from the EndPointID-carrying request even though
            // both carry the same array type, so the ID is the only way to tell them apart in the
            // binary body.
            ID = ProtocolID.M2C_RequestAchievementData;
        }

        #region object members
        public UInt32[] Achievement;
        #endregion

        #region Pack/Unpack code section

        /// <summary>
        /// Uses the same flow as every class here: optional ID, then PackMembers, then Data
        /// replaced with the new buffer.
        /// </summary>
        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Uses the same array encoding as the request above, without the 64-bit prefix, so a
            // body from one cannot be read as the other.
            packer.PackArray(Achievement);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            // UnpackedIndex ends at the end of the array because nothing follows it in this body.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            Achievement = Unpacker.GetArray_uint32();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            // With empty base text, the result is just the array text followed by a comma.
            if (str != string.Empty) str = "{" + str + "},";
            str += ArrayToString(Achievement) + ",";
            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // Returns true on empty input without assigning Achievement, so the array keeps its
            // earlier value, which may be null.
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // This is the only own field, so success here means the message parsed. Anything left
            // in p after the array stays there for the caller.
            if (!ParseArray(ref p, out Achievement)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5507:M2C_RequestLoginInLoadData [Master->Client]
    /// <summary>
    /// Bundles thirteen scalar fields and an array of DB_GODHOUSE_DATA records. The binary, text
    /// and parse paths list them in the same fixed order, and that order is the only thing that
    /// links a byte or a token to its field.
    /// </summary>
    public class M2C_RequestLoginInLoadData : ProtocolBase
    {
        public M2C_RequestLoginInLoadData()
        {
            ID = ProtocolID.M2C_RequestLoginInLoadData;
        }

        #region object members
        public UInt32 uLastStageID;
        /// <summary>
        /// Fields with the c prefix are single bytes, so each holds 0 to 255 and uses one hex token
        /// of at most two digits in the text form.
        /// </summary>
        public byte cFreeFindItemTimes;
        /// <summary>
        /// Both 64-bit fields are signed, so negative values are allowed and appear in two's
        /// complement hex in the text form.
        /// </summary>
        public Int64 lFullApTime;
        public byte cVIPFreeChangeSkillTimes;
        public Int32 nVIPUseApItemTimes;
        public byte cVIPFindItemFreeTimes;
        public byte cFreeChangeSkillTimes;
        public UInt32 uTotalPoints;
        public byte cPushTimes;
        public byte cTodayWeather;
        public Int64 lLastGetLoginGiftTime;
        public byte cLoginGiftCount;
        public Int32 nMonth;
		/// <summary>
		/// The array is the last field on every path. UnpackMembers reads it back through
		/// GetArray_ProtocolBase, so each element is unpacked as a DB_GODHOUSE_DATA.
		/// </summary>
		public DB_GODHOUSE_DATA[] GodHouseDatas;
        
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// Writes widths in the order u32, byte, i64, byte, i32, byte, byte, u32, byte, byte, i64,
        /// byte, i32, then the array. Inserting, removing or moving a field here needs the same
        /// change in UnpackMembers, DefaultToString and DefaultParse.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uLastStageID);
            packer.Pack_byte(cFreeFindItemTimes);
            packer.Pack_int64(lFullApTime);
            packer.Pack_byte(cVIPFreeChangeSkillTimes);
            packer.Pack_int32(nVIPUseApItemTimes);
            packer.Pack_byte(cVIPFindItemFreeTimes);
            packer.Pack_byte(cFreeChangeSkillTimes);
            packer.Pack_uint32(uTotalPoints);
            packer.Pack_byte(cPushTimes);
            packer.Pack_byte(cTodayWeather);
            packer.Pack_int64(lLastGetLoginGiftTime);
            packer.Pack_byte(cLoginGiftCount);
            packer.Pack_int32(nMonth);
            // The array follows the last 32-bit field directly. Its element type must match the
            // GetArray_ProtocolBase call in UnpackMembers.
            packer.PackArray(GodHouseDatas);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        /// <summary>
        /// Mirrors PackMembers call for call. A width mismatch at any step, such as Get_int32 where
        /// Pack_byte wrote, would misplace every field after it.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uLastStageID = Unpacker.Get_uint32();
            cFreeFindItemTimes = Unpacker.Get_byte();
            lFullApTime = Unpacker.Get_int64();
            cVIPFreeChangeSkillTimes = Unpacker.Get_byte();
            nVIPUseApItemTimes = Unpacker.Get_int32();
            cVIPFindItemFreeTimes = Unpacker.Get_byte();
            cFreeChangeSkillTimes = Unpacker.Get_byte();
			uTotalPoints = Unpacker.Get_uint32();
            cPushTimes = Unpacker.Get_byte();
			cTodayWeather = Unpacker.Get_byte();
            lLastGetLoginGiftTime = Unpacker.Get_int64();
            cLoginGiftCount = Unpacker.Get_byte();
            nMonth = Unpacker.Get_int32();
            // The generic argument decides how each array element is unpacked, so it must stay
            // DB_GODHOUSE_DATA to match what PackMembers wrote.
            GodHouseDatas = Unpacker.GetArray_ProtocolBase<DB_GODHOUSE_DATA>();
        }
        #endregion

        #region ToString/Parse code section
        /// <summary>
        /// Signed fields print in two's complement hex. For example, nMonth = -1 gives "ffffffff",
        /// lFullApTime = -1 gives sixteen f's, and a byte value of 10 gives "a".
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += uLastStageID.ToString("x") + ",";
            str += cFreeFindItemTimes.ToString("x") + ",";
            str += lFullApTime.ToString("x") + ",";
            str += cVIPFreeChangeSkillTimes.ToString("x") + ",";
            str += nVIPUseApItemTimes.ToString("x") + ",";
            str += cVIPFindItemFreeTimes.ToString("x") + ",";
            str += cFreeChangeSkillTimes.ToString("x") + ",";
            str += uTotalPoints.ToString("x") + ",";
            str += cPushTimes.ToString("x") + ",";
            str += cTodayWeather.ToString("x") + ",";
            str += lLastGetLoginGiftTime.ToString("x") + ",";
            str += cLoginGiftCount.ToString("x") + ",";
            str += nMonth.ToString("x") + ",";
            // The array text comes last and also ends with a comma, like every scalar before it.
            str += ArrayToString(GodHouseDatas) + ",";
            return str;
        }

        /// <summary>
        /// Reads the fields in the order DefaultToString wrote them. A failure at any field stops
        /// the parse, and only the fields before it are updated.
        /// </summary>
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
            // Each Parse helper matches the width used in DefaultToString: UInt for u32, Byte for
            // byte, Long for i64 and Int for i32. Swapping one would read the hex token at the
            // wrong width.
            if (!ParseUInt(ref p, ref uLastStageID)) return false;
            if (!ParseByte(ref p, ref cFreeFindItemTimes)) return false;
            if (!ParseLong(ref p, ref lFullApTime)) return false;
            if (!ParseByte(ref p, ref cVIPFreeChangeSkillTimes)) return false;
            if (!ParseInt(ref p, ref nVIPUseApItemTimes)) return false;
            if (!ParseByte(ref p, ref cVIPFindItemFreeTimes)) return false;
            if (!ParseByte(ref p, ref cFreeChangeSkillTimes)) return false;
            if (!ParseUInt(ref p, ref uTotalPoints)) return false;
            if (!ParseByte(ref p, ref cPushTimes)) return false;
            if (!ParseByte(ref p, ref cTodayWeather)) return false;
            if (!ParseLong(ref p, ref lLastGetLoginGiftTime)) return false;
            if (!ParseByte(ref p, ref cLoginGiftCount)) return false;
            if (!ParseInt(ref p, ref nMonth)) return false;
            // ParseArray uses out, so GodHouseDatas is assigned by the call rather than updated in
            // place.
            if (!ParseArray(ref p, out GodHouseDatas)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5508:ProtocolToClient [Atlas->Master]
    /// <summary>
    /// Carries one signed 64-bit login_id. It is also the base class of A2M_ResetDiary, so any
    /// field added here changes that message's layout as well.
    /// </summary>
    public class ProtocolToClient : ProtocolBase
    {
        public ProtocolToClient()
        {
            // When an A2M_ResetDiary is built, this runs first, and the derived constructor then
            // replaces the ID.
            ID = ProtocolID.ProtocolToClient;
        }

        #region object members
        /// <summary>
        /// login_id is a 64-bit number here, while the C2M messages in this file carry it as a
        /// string. The two encodings produce different bytes and cannot be read in place of each
        /// other.
        /// </summary>
        public Int64 login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id is the only field after the base fields, so the body after the optional ID
            // is just this value.
            packer.Pack_int64(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
        }
        #endregion

        #region ToString/Parse code section
        /// <summary>
        /// With empty base text and login_id = 255, this returns "ff,".
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += login_id.ToString("x") + ",";
            return str;
        }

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
            // ParseLong reads the signed 64-bit value from the front of p, matching the Int64 type
            // written by DefaultToString.
            if (!ParseLong(ref p, ref login_id)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5509:A2M_ResetDiary [Atlas->Master]
    /// <summary>
    /// Adds no fields. Every override forwards to ProtocolToClient, so the body holds that class's
    /// login_id and only the ID differs.
    /// </summary>
    public class A2M_ResetDiary : ProtocolToClient
    {
        public A2M_ResetDiary()
        {
            // The ProtocolToClient constructor has already set its own ID. This assignment
            // replaces it, so DefaultPack writes the replaced value.
            ID = ProtocolID.A2M_ResetDiary;
        }

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            // Adds nothing after the base fields, so the bytes after the optional ID are exactly
            // what ProtocolToClient.PackMembers writes.
            base.PackMembers(ref packer);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            // Reads only what the base wrote, so UnpackedIndex ends right after login_id.
            base.UnpackMembers(ref Unpacker);
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            // Here base is ProtocolToClient, so its text includes login_id. With empty
            // ProtocolBase text and login_id = 255, base returns "ff,", and this method returns
            // "{ff,},".
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            return str;
        }

        /// <summary>
        /// Because all the data lives in the base, it is parsed only when p starts with a brace.
        /// Text without one, such as plain "ff,", returns true without touching login_id.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                // For "{ff,}," the brace has already been stripped, so ProtocolToClient reads
                // login_id from the front of "ff,},". The IndexOf step below then skips the
                // closing "},".
                if (!base.DefaultParse(ref p)) return false;

                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5510:C2M_SetBattleItem [Client->Master]
    /// <summary>
    /// Sends a 32-bit flag, a 64-bit item number and login_id as a string, in that order on all
    /// three paths.
    /// </summary>
    public class C2M_SetBattleItem : ProtocolBase
    {
        public C2M_SetBattleItem()
        {
            ID = ProtocolID.C2M_SetBattleItem;
        }

        #region object members
        public UInt32 uFlag;
        public Int64 lItemUniqID;
        public string login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uFlag);
            packer.Pack_int64(lItemUniqID);
            // Pack_string and Get_string work as a pair, so the string is read back with whatever
            // length handling those two share. Because it is the last field, its end is also the
            // end of the body.
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uFlag = Unpacker.Get_uint32();
            lItemUniqID = Unpacker.Get_int64();
            // Must come after the two fixed-width reads so that the string starts at the byte
            // where Pack_string began.
            login_id = Unpacker.Get_string();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += uFlag.ToString("x") + ",";
            str += lItemUniqID.ToString("x") + ",";
            // login_id is appended as is, not in hex, and ParseString reads it back. A null
            // login_id gives just "," here, because C# concatenation treats null as empty.
            str += login_id + ",";
            return str;
        }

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
            if (!ParseUInt(ref p, ref uFlag)) return false;
            if (!ParseLong(ref p, ref lItemUniqID)) return false;
            // ParseString takes login_id by ref, so it is updated only as far as the helper
            // assigns it.
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5511:M2C_SetBattleItem [Master->Client]
    /// <summary>
    /// Returns the flag together with a nested DB_ITEM_DATA written inline after it.
    /// </summary>
    public class M2C_SetBattleItem : ProtocolBase
    {
        public M2C_SetBattleItem()
        {
            ID = ProtocolID.M2C_SetBattleItem;
        }

        #region object members
        public UInt32 uFlag;
        public DB_ITEM_DATA ItemData;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uFlag);
            // The same false flag goes to PackProtocolBase here and to GetProtocolBase in
            // UnpackMembers, which keeps the nested record's encoding the same on both sides.
            packer.PackProtocolBase(ItemData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uFlag = Unpacker.Get_uint32();
            // The generic argument selects the record type created from the bytes that follow the
            // flag.
            ItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += uFlag.ToString("x") + ",";
            // The nested record's own text is wrapped in a brace pair, so its commas stay inside
            // those braces in the text form.
            str += "{" + ItemData.ToString() + "},";
            return str;
        }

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
            if (!ParseUInt(ref p, ref uFlag)) return false;
            // The nested record is read as one unit after the flag, in the same position
            // DefaultToString gave it.
            if (!ParseProtocol<DB_ITEM_DATA>(ref p, out ItemData)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5512:M2A_EndBattleData [Master->Atlas]
    /// <summary>
    /// Carries a single nested DB_STAGE_DATA. After the optional ID, the body is just that record.
    /// </summary>
    public class M2A_EndBattleData : ProtocolBase
    {
        public M2A_EndBattleData()
        {
            ID = ProtocolID.M2A_EndBattleData;
        }

        #region object members
        public DB_STAGE_DATA StageData;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Uses the same false flag as the matching GetProtocolBase call, so the record's
            // layout matches on both sides.
            packer.PackProtocolBase(StageData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            StageData = Unpacker.GetProtocolBase<DB_STAGE_DATA>(false);
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            // With empty base text, the whole output is the record text in braces followed by a
            // comma.
            str += "{" + StageData.ToString() + "},";
            return str;
        }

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
            // This is the only own field, so the parse result depends entirely on ParseProtocol
            // reading the braced record.
            if (!ParseProtocol<DB_STAGE_DATA>(ref p, out StageData)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5513:M2C_EndBattleData [Master->Client]
    /// <summary>
    /// Has the same body as M2A_EndBattleData. Only the ID set in the constructor differs, so the
    /// two can be told apart only by that ID when it is packed.
    /// </summary>
    public class M2C_EndBattleData : ProtocolBase
    {
        public M2C_EndBattleData()
        {
            // This ID is the only difference from M2A_EndBattleData in both the binary and text
            // forms.
            ID = ProtocolID.M2C_EndBattleData;
        }

        #region object members
        public DB_STAGE_DATA StageData;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.PackProtocolBase(StageData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            // UnpackedIndex ends right after the nested stage record, which is the only field.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            StageData = Unpacker.GetProtocolBase<DB_STAGE_DATA>(false);
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += "{" + StageData.ToString() + "},";
            return str;
        }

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
            if (!ParseProtocol<DB_STAGE_DATA>(ref p, out StageData)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5514:C2M_GetAdvantureItem [Client->Master]
    /// <summary>
    /// Sends a 32-bit hero number followed by login_id as a string.
    /// </summary>
    public class C2M_GetAdvantureItem : ProtocolBase
    {
        public C2M_GetAdvantureItem()
        {
            ID = ProtocolID.C2M_GetAdvantureItem;
        }

        #region object members
        public UInt32 uHeroID;
        public string login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uHeroID);
            // The fixed-width number comes before the string, so the string is always read
            // starting 4 bytes after the base fields.
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uHeroID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += uHeroID.ToString("x") + ",";
            // The hero number is written in hex, and login_id is written as is.
            str += login_id + ",";
            return str;
        }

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
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5515:C2M_RecoverAdvantureAP [Client->Master]
    /// <summary>
    /// Has the same layout as C2M_GetAdvantureItem. With packID false, the two bodies are
    /// byte-for-byte identical for the same values.
    /// </summary>
    public class C2M_RecoverAdvantureAP : ProtocolBase
    {
        public C2M_RecoverAdvantureAP()
        {
            // This ID is all that tells this message apart from C2M_GetAdvantureItem.
            ID = ProtocolID.C2M_RecoverAdvantureAP;
        }

        #region object members
        public UInt32 uHeroID;
        public string login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uHeroID);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uHeroID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += uHeroID.ToString("x") + ",";
            str += login_id + ",";
            return str;
        }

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
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5516:C2M_PushAdvantureAP [Client->Master]
    /// <summary>
    /// Sends a nested DB_HERO_DATA followed by login_id as a string.
    /// </summary>
    public class C2M_PushAdvantureAP : ProtocolBase
    {
        public C2M_PushAdvantureAP()
        {
            ID = ProtocolID.C2M_PushAdvantureAP;
        }

        #region object members
        public DB_HERO_DATA FriendHeroData;   //	好友队长
        public string       login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The nested hero record comes before login_id, so the string is read only after
            // GetProtocolBase has consumed the whole record.
            packer.PackProtocolBase(FriendHeroData, false);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            FriendHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            login_id = Unpacker.Get_string();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            // The hero record's text is wrapped in braces so its inner commas do not mix with the
            // commas between this message's own fields.
            str += "{" + FriendHeroData.ToString() + "},";
            str += login_id + ",";
            return str;
        }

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
            // Parses the braced hero record first, then the string, matching the order
            // DefaultToString used.
            if (!ParseProtocol<DB_HERO_DATA>(ref p, out FriendHeroData)) return false;
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5517:C2M_PushItem [Client->Master]
    /// <summary>
    /// Has the same layout as C2M_PushAdvantureAP. Only the ID set in the constructor differs.
    /// </summary>
    public class C2M_PushItem : ProtocolBase
    {
        public C2M_PushItem()
        {
            // Without this ID, the body could not be told apart from a C2M_PushAdvantureAP
            // carrying the same values.
            ID = ProtocolID.C2M_PushItem;
        }

        #region object members
        public DB_HERO_DATA FriendHeroData;   //	好友队长
        public string login_id;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.PackProtocolBase(FriendHeroData, false);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            FriendHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            login_id = Unpacker.Get_string();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            str += "{" + FriendHeroData.ToString() + "},";
            str += login_id + ",";
            return str;
        }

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
            if (!ParseProtocol<DB_HERO_DATA>(ref p, out FriendHeroData)) return false;
            if (!ParseString(ref p, ref login_id)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region Protocol 5518:M2A_PushAdvantureAP [Master->Atlas]
    /// <summary>
    /// Carries login_id as a signed 64-bit number, a nested hero record and one byte, in that order
    /// on every path.
    /// </summary>
    public class M2A_PushAdvantureAP : ProtocolBase
    {
        public M2A_PushAdvantureAP()
        {
            ID = ProtocolID.M2A_PushAdvantureAP;
        }

        #region object members
        public Int64 login_id;
        public DB_HERO_DATA FriendHeroData;
        public byte cPushTime;
        #endregion

        #region Pack/Unpack code section

        public override void DefaultPack(bool packID = true)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id is numeric here, unlike the string login_id in the C2M messages, so it
            // takes a fixed 64 bits ahead of the nested record.
            packer.Pack_int64(login_id);
            packer.PackProtocolBase(FriendHeroData, false);
            packer.Pack_byte(cPushTime);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)Unpacker.GetU32();
            UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            FriendHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            // The byte is read after the whole hero record, so a change in that record's encoding
            // would shift this read.
            cPushTime = Unpacker.Get_byte();
        }
        #endregion

        #region ToString/Parse code section
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = "{" + str + "},";
            // A negative login_id prints in two's complement hex, so -1 becomes sixteen f's.
            str += login_id.ToString("x") + ",";
            str += "{" + FriendHeroData.ToString() + "},";
            // As a single byte, cPushTime prints as at most two hex digits. For example, 200 gives
            // "c8".
            str += cPushTime.ToString("x") + ",";
            return str;
        }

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
            // Reads the fields in the order number, braced record, byte, matching DefaultToString.
            // A failure at any step leaves the later fields unchanged.
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseProtocol<DB_HERO_DATA>(ref p, out FriendHeroData)) return false;
            if (!ParseByte(ref p, ref cPushTime)) return false;
            return true;
        }
        #endregion
    }
    #endregion
}
