/*
 * Defines a set of game-server message types, each deriving from ProtocolBase and holding its
 * payload in public fields. Every class has the same two encodings. The binary path runs from
 * DefaultPack through PackMembers into a BinaryPacker, and the buffer is stored in Data;
 * DefaultUnpack reads a byte array back through UnpackMembers and records the stopping point in
 * UnpackedIndex. The text path writes comma-separated values with DefaultToString and reads them
 * back with DefaultParse. In every encoding the base-class members come before the class's own
 * fields, and packing and unpacking must visit fields in the same order.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer {
    /// <summary>
    /// Twelve fields of mixed widths: 32-bit unsigned, single bytes, 64-bit signed and one 32-bit
    /// signed. Their declaration order is also the order used on the wire and in the text form.
    /// </summary>
    public class DB_LOADACCOUNT_DATA : ProtocolBase {
        public uint uLastStageID;
        public byte cFreeFindItemTimes;
        public long lFullApTime;
        public byte cFreeChangeSkillTimes;
        public byte cVIPFreeChangeSkillTimes;
        public int nVIPUseApItemTimes;
        public byte cVIPFindItemFreeTimes;
        public uint uTotalPoints;
        public byte cPushTimes;
        public byte cTodayWeather;
        public long lLastGetLoginGiftTime;
        public byte cLoginGiftCount;

        public DB_LOADACCOUNT_DATA() {
            // The constructor fixes the ID, so DefaultPack with packID true writes the right tag
            // without the caller setting it; DefaultUnpack with unpackID true may later overwrite
            // it.
            ID = ProtocolID.DB_LOADACCOUNT_DATA;
        }

        /// <summary>
        /// A new packer is made on each call, so Data is replaced rather than appended to, and
        /// packing twice gives the same bytes for unchanged fields.
        /// </summary>
        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            // When packID is true, the ID goes out as a 32-bit value ahead of all members. The
            // reader must pass the same choice to DefaultUnpack, or every later field shifts by
            // those bytes.
            if (packID)
                Packer.PackU32((uint)(ID));
            // Calls PackMembers through the virtual override, so a further-derived class would
            // have its own fields appended after these ones.
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        /// <summary>
        /// Writes base members first, then the twelve fields in declared order and width.
        /// UnpackMembers must mirror this exactly: adding, removing or reordering a field here
        /// without the same change there shifts every field after it.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uLastStageID);
            packer.Pack_byte(cFreeFindItemTimes);
            // lFullApTime is signed 64-bit and is written with the int64 packer call, not the
            // 32-bit one, so its width must stay matched with Get_int64 below.
            packer.Pack_int64(lFullApTime);
            packer.Pack_byte(cFreeChangeSkillTimes);
            packer.Pack_byte(cVIPFreeChangeSkillTimes);
            // nVIPUseApItemTimes is the only signed 32-bit field here; it sits between two byte
            // fields, so changing its width moves cVIPFindItemFreeTimes and everything after it.
            packer.Pack_int32(nVIPUseApItemTimes);
            packer.Pack_byte(cVIPFindItemFreeTimes);
            packer.Pack_uint32(uTotalPoints);
            packer.Pack_byte(cPushTimes);
            packer.Pack_byte(cTodayWeather);
            packer.Pack_int64(lLastGetLoginGiftTime);
            packer.Pack_byte(cLoginGiftCount);
        }

        /// <summary>
        /// The unpackID flag must match the packID flag used when the bytes were made; if it does
        /// not, the first four bytes are read as field data, or field data is read as the ID.
        /// </summary>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            // Stores the reader position after the last field, so a caller can tell how many bytes
            // this message used and where any following data starts.
            UnpackedIndex = Unpacker.Index;
        }

        /// <summary>
        /// Reads base members, then the fields in this width order: uint32, byte, int64, byte,
        /// byte, int32, byte, uint32, byte, byte, int64, byte. This is the same sequence
        /// PackMembers writes.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            uLastStageID = Unpacker.Get_uint32();
            cFreeFindItemTimes = Unpacker.Get_byte();
            lFullApTime = Unpacker.Get_int64();
            cFreeChangeSkillTimes = Unpacker.Get_byte();
            cVIPFreeChangeSkillTimes = Unpacker.Get_byte();
            nVIPUseApItemTimes = Unpacker.Get_int32();
            cVIPFindItemFreeTimes = Unpacker.Get_byte();
            uTotalPoints = Unpacker.Get_uint32();
            cPushTimes = Unpacker.Get_byte();
            cTodayWeather = Unpacker.Get_byte();
            lLastGetLoginGiftTime = Unpacker.Get_int64();
            cLoginGiftCount = Unpacker.Get_byte();
        }

        /// <summary>
        /// Builds a text form in which each number is lowercase hexadecimal with no prefix and is
        /// followed by a comma, including the last one. For example, with an empty base text,
        /// uLastStageID 26 and cFreeFindItemTimes 3, the string begins "1a,3,".
        /// </summary>
        public override string DefaultToString() {
            string Before = base.DefaultToString();
            // The base text is wrapped as "{...}," only when it is non-empty. That leading brace
            // is the marker DefaultParse checks for before handing control to the base parser.
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += uLastStageID.ToString("x") + ",";
            Before += cFreeFindItemTimes.ToString("x") + ",";
            // A negative long is shown in two's-complement hex: lFullApTime of -1 becomes
            // "ffffffffffffffff".
            Before += lFullApTime.ToString("x") + ",";
            Before += cFreeChangeSkillTimes.ToString("x") + ",";
            Before += cVIPFreeChangeSkillTimes.ToString("x") + ",";
            Before += nVIPUseApItemTimes.ToString("x") + ",";
            Before += cVIPFindItemFreeTimes.ToString("x") + ",";
            Before += uTotalPoints.ToString("x") + ",";
            Before += cPushTimes.ToString("x") + ",";
            Before += cTodayWeather.ToString("x") + ",";
            Before += lLastGetLoginGiftTime.ToString("x") + ",";
            Before += cLoginGiftCount.ToString("x") + ",";
            return Before;
        }

        /// <summary>
        /// Consumes p from the front, with each helper advancing the ref string past what it read.
        /// It returns false at the first field that fails; fields assigned before that point keep
        /// their new values and later ones keep their old values.
        /// </summary>
        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            // A leading brace means base-class text is present: the brace is dropped, the base
            // parser runs on the rest, and any failure there ends the whole parse.
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                // Drops everything up to and including the first "}," still in p. If none is
                // found, p stays where the base parser left it and field parsing starts from
                // there.
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            // The fields are read in the order DefaultToString writes them, and each helper is
            // chosen to match the field's type: ParseUInt for uint, ParseByte for byte, ParseLong
            // for long, ParseInt for int.
            if (!ProtocolBase.ParseUInt(ref p, ref uLastStageID)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cFreeFindItemTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseLong(ref p, ref lFullApTime)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cFreeChangeSkillTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cVIPFreeChangeSkillTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseInt(ref p, ref nVIPUseApItemTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cVIPFindItemFreeTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseUInt(ref p, ref uTotalPoints)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cPushTimes)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cTodayWeather)) {
                return false;
            }
            if (!ProtocolBase.ParseLong(ref p, ref lLastGetLoginGiftTime)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cLoginGiftCount)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Carries a 64-bit login_id and a one-byte cNum, packed as base, int64, byte. The other two
    /// M2A_ChangeVIP classes use the identical member layout, so the packed ID is what tells them
    /// apart.
    /// </summary>
    public class M2A_ChangeVIPFreeChangeSkillTimes : ProtocolBase {
        public long login_id;
        /// <summary>
        /// As a byte, cNum holds 0 to 255; any larger count must be reduced by the caller before it
        /// is assigned.
        /// </summary>
        public byte cNum;

        public M2A_ChangeVIPFreeChangeSkillTimes() {
            ID = ProtocolID.M2A_ChangeVIPFreeChangeSkillTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            // Here login_id is a signed 64-bit number, whereas the C2M request classes further
            // down carry login_id as a string, so the two cannot share a packing call.
            packer.Pack_int64(login_id);
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            // UnpackedIndex ends one int64 and one byte past the base members, plus four more
            // bytes if the ID was read.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            // The numeric login_id appears in hex, so 255 prints as "ff,"; parsing must read it
            // with ParseLong, not as a string.
            Before += login_id.ToString("x") + ",";
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            // The order is login_id then cNum, matching DefaultToString; a failure on login_id
            // leaves cNum unparsed and unchanged.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Same base, int64, byte layout as the class above but tagged with its own ID; cNum is a byte
    /// here even though the account record keeps nVIPUseApItemTimes as a 32-bit int.
    /// </summary>
    public class M2A_ChangeVIPUseApItemTimes : ProtocolBase {
        public long login_id;
        public byte cNum;

        public M2A_ChangeVIPUseApItemTimes() {
            ID = ProtocolID.M2A_ChangeVIPUseApItemTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // Only one byte of the count is sent, so a value taken from the 32-bit account field
            // must already fit in 0 to 255.
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            // With login_id 10 and cNum 2 and an empty base text, this produces "a,2,".
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Third member of the M2A_ChangeVIP group: login_id then cNum, with the same packing,
    /// unpacking and text rules as its two siblings above.
    /// </summary>
    public class M2A_ChangeVIPFindItemFreeTimes : ProtocolBase {
        public long login_id;
        public byte cNum;

        public M2A_ChangeVIPFindItemFreeTimes() {
            ID = ProtocolID.M2A_ChangeVIPFindItemFreeTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            // The recorded index lets a caller detect trailing bytes that were left unread after
            // cNum.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            // A missing or malformed cNum returns false even though login_id has already been
            // assigned from the text.
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds only a one-byte cNum and no login_id. All three M2C_ChangeVIP classes share this
    /// single-byte layout and differ only in ID.
    /// </summary>
    public class M2C_ChangeVIPFreeChangeSkillTimes : ProtocolBase {
        public byte cNum;

        public M2C_ChangeVIPFreeChangeSkillTimes() {
            ID = ProtocolID.M2C_ChangeVIPFreeChangeSkillTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            // The payload after the base members is exactly one byte.
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            // A cNum of 10 is written as "a,", and 255 as "ff,".
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                // When the base parse fails, cNum is not read at all.
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Single-byte counterpart of M2A_ChangeVIPUseApItemTimes without the login_id, laid out and
    /// parsed the same way as the other M2C classes.
    /// </summary>
    public class M2C_ChangeVIPUseApItemTimes : ProtocolBase {
        public byte cNum;

        public M2C_ChangeVIPUseApItemTimes() {
            ID = ProtocolID.M2C_ChangeVIPUseApItemTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            // Reads just the one byte after the base members; a buffer that ends before it leaves
            // the outcome to BinaryUnpacker.
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Last of the three single-byte M2C messages; a change to the layout of any one of them does
    /// not carry over to the others, since each class packs its own fields.
    /// </summary>
    public class M2C_ChangeVIPFindItemFreeTimes : ProtocolBase {
        public byte cNum;

        public M2C_ChangeVIPFindItemFreeTimes() {
            ID = ProtocolID.M2C_ChangeVIPFindItemFreeTimes;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_byte(cNum);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            cNum = Unpacker.Get_byte();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += cNum.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            // The only field parsed here is cNum, so a true result means the base text, if any,
            // and this one value were both read.
            if (!ProtocolBase.ParseByte(ref p, ref cNum)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Carries login_id as a string rather than a number, packed with Pack_string and read back
    /// with Get_string.
    /// </summary>
    public class C2M_RequestLoginInLoadData : ProtocolBase {
        public string login_id;

        public C2M_RequestLoginInLoadData() {
            ID = ProtocolID.C2M_RequestLoginInLoadData;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            // The string is read with the same routine that read every string field below, so its
            // encoding must stay matched with Pack_string.
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            // Strings are appended as they are, without hex formatting or quoting. A null login_id
            // adds nothing before the comma, because concatenating null in .NET yields an empty
            // string.
            Before += login_id + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            // ParseString receives login_id by ref and may replace its earlier value.
            if (!ProtocolBase.ParseString(ref p, ref login_id)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Same single-string layout as C2M_RequestLoginInLoadData; only the constructor's ID differs
    /// between the two.
    /// </summary>
    public class C2M_RequestAchievementData : ProtocolBase {
        public string login_id;

        public C2M_RequestAchievementData() {
            ID = ProtocolID.C2M_RequestAchievementData;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            // As in the class above, the raw string is followed by one comma with no escaping.
            Before += login_id + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseString(ref p, ref login_id)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Two strings, packed in declared order: pInviteID first, then login_id. Swapping the
    /// assignments in UnpackMembers would silently exchange the two values, because both have the
    /// same type.
    /// </summary>
    public class C2M_RequestFriendLandAndPatrolTeamData : ProtocolBase {
        public string pInviteID;
        public string login_id;

        public C2M_RequestFriendLandAndPatrolTeamData() {
            ID = ProtocolID.C2M_RequestFriendLandAndPatrolTeamData;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteID);
            // login_id comes second here, after pInviteID, which is the reverse of the M2A
            // classes, where login_id always leads.
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            // Must stay in the same order as PackMembers: pInviteID, then login_id.
            pInviteID = Unpacker.Get_string();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += pInviteID + ",";
            Before += login_id + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            // Both fields use ParseString; if the first fails, login_id keeps its previous value.
            if (!ProtocolBase.ParseString(ref p, ref pInviteID)) {
                return false;
            }
            if (!ProtocolBase.ParseString(ref p, ref login_id)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Numeric form of the friend-land request: a 64-bit login_id, the invite string, then a 64-bit
    /// unsigned EndPointID. The number–string–number order must match in every method.
    /// </summary>
    public class M2A_RequestFriendLandAndPatrolTeamData : ProtocolBase {
        public long login_id;
        public string pInviteID;
        public ulong EndPointID;

        public M2A_RequestFriendLandAndPatrolTeamData() {
            ID = ProtocolID.M2A_RequestFriendLandAndPatrolTeamData;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            packer.Pack_string(pInviteID);
            // EndPointID is unsigned 64-bit and is packed with Pack_uint64, so it has to be read
            // with Get_uint64 rather than Get_int64.
            packer.Pack_uint64(EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            pInviteID = Unpacker.Get_string();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            Before += pInviteID + ",";
            // The unsigned value is shown in hex, so 4096 prints as "1000,".
            Before += EndPointID.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            if (!ProtocolBase.ParseString(ref p, ref pInviteID)) {
                return false;
            }
            // ParseULong is used for EndPointID to match its unsigned type; ParseLong above
            // handles the signed login_id.
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Four fields in wire order: signed login_id, two strings (invite_id then password) and
    /// unsigned EndPointID. A change to either string's position shifts EndPointID.
    /// </summary>
    public class M2A_CreateReloadNumber : ProtocolBase {
        public long login_id;
        public string invite_id;
        public string password;
        public ulong EndPointID;

        public M2A_CreateReloadNumber() {
            ID = ProtocolID.M2A_CreateReloadNumber;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            packer.Pack_string(invite_id);
            // password is packed the same way as invite_id, directly after it; the two strings
            // have no separating field, so their order is kept only by position.
            packer.Pack_string(password);
            packer.Pack_uint64(EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            invite_id = Unpacker.Get_string();
            // Reads the two strings back in the same order they were written, before the trailing
            // EndPointID.
            password = Unpacker.Get_string();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            Before += invite_id + ",";
            // String fields go into the text form as they are, so the output holds every field's
            // value in full.
            Before += password + ",";
            Before += EndPointID.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            if (!ProtocolBase.ParseString(ref p, ref invite_id)) {
                return false;
            }
            // A failure at password stops the parse with login_id and invite_id already assigned
            // and EndPointID unchanged.
            if (!ProtocolBase.ParseString(ref p, ref password)) {
                return false;
            }
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Reply message with login_id first and EndPointID last, in the same positions as in
    /// M2A_CreateReloadNumber, and a single-byte Reply_State between them.
    /// </summary>
    public class A2M_CreateReloadNumber : ProtocolBase {
        public long login_id;
        public byte Reply_State;
        public ulong EndPointID;

        public A2M_CreateReloadNumber() {
            ID = ProtocolID.A2M_CreateReloadNumber;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // Reply_State is one byte, so it holds values from 0 to 255.
            packer.Pack_byte(Reply_State);
            packer.Pack_uint64(EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            Reply_State = Unpacker.Get_byte();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            // With login_id 1, Reply_State 0 and EndPointID 2, and an empty base text, this writes
            // "1,0,2,".
            Before += Reply_State.ToString("x") + ",";
            Before += EndPointID.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            // Reply_State is read with ParseByte, so text for a value above 255 cannot be stored
            // in it.
            if (!ProtocolBase.ParseByte(ref p, ref Reply_State)) {
                return false;
            }
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Carries a variable-length string array between two 64-bit numbers: login_id, then
    /// pInviteIDs, then EndPointID.
    /// </summary>
    public class M2A_UpdateFriendHeroData : ProtocolBase {
        public long login_id;
        public string[] pInviteIDs;
        public ulong EndPointID;

        public M2A_UpdateFriendHeroData() {
            ID = ProtocolID.M2A_UpdateFriendHeroData;
        }

        public override void DefaultPack(bool packID) {
            BinaryPacker Packer = new BinaryPacker();
            if (packID)
                Packer.PackU32((uint)(ID));
            this.PackMembers(ref Packer);
            Data = Packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer) {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // The array is written with PackArray; its length and element layout are decided by
            // BinaryPacker, and GetArray_string must read it the same way.
            packer.PackArray(pInviteIDs);
            packer.Pack_uint64(EndPointID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)Unpacker.GetU32();
            this.UnpackMembers(ref Unpacker);
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            // Replaces pInviteIDs with the array read from the buffer, and EndPointID is read only
            // after the array has been fully consumed.
            pInviteIDs = Unpacker.GetArray_string();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString() {
            string Before = base.DefaultToString();
            if (Before != string.Empty)
                Before = "{" + Before + "},";
            Before += login_id.ToString("x") + ",";
            // ArrayToString sets the text form of the array; the single comma after it separates
            // the array from EndPointID.
            Before += ProtocolBase.ArrayToString(pInviteIDs) + ",";
            Before += EndPointID.ToString("x") + ",";
            return Before;
        }

        public override bool DefaultParse(ref string p) {
            if (p == string.Empty)
                return true;
            if (p[0] == '{') {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;
                int Index = p.IndexOf("},");
                if (Index >= 0)
                    p = p.Substring(Index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) {
                return false;
            }
            // Because pInviteIDs is passed as out, C# requires ParseArray to assign it before any
            // normal return, so the previous array is replaced even when this step returns false.
            if (!ProtocolBase.ParseArray(ref p, out pInviteIDs)) {
                return false;
            }
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) {
                return false;
            }
            return true;
        }
    }
}
