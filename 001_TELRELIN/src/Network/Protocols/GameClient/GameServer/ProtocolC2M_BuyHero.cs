/*
 * Defines the hero-selling and hero-saving messages exchanged between client, game server and a
 * further server, following the C2M, M2C and M2A prefixes in their names. Each class sets its
 * ProtocolID in the constructor and carries its payload as public fields. It turns them into bytes
 * through PackMembers and UnpackMembers, and into a comma-separated text line through
 * DefaultToString and DefaultParse. Every class lists its fields in the same order in all four
 * methods, always after the ProtocolBase members. That shared order is the whole contract: packed
 * bytes and printed text can only be read back field by field in that sequence.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Client request naming one hero to sell, by a 32-bit id and a one-byte position, together
    /// with the client's login string.
    /// </summary>
    public class C2M_SellHero : ProtocolBase
    {
        public C2M_SellHero()
        {
            this.ID = ProtocolID.C2M_SellHero;
        }

        public uint uID;
        public byte cPosition;
        public string login_id;


        /// <summary>
        /// Builds the whole message into Data with a fresh packer, so repeated calls replace Data
        /// instead of appending to it.
        /// </summary>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            // With packID the 32-bit ProtocolID goes in front of the members. Without it only the
            // members are written, which is the form used when a message is nested inside another
            // one.
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        /// <summary>
        /// The wire layout is base members, then uID, then cPosition, then login_id. UnpackMembers
        /// must read in exactly this order, or every later field is misread.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(this.uID);
            packer.Pack_byte(this.cPosition);
            packer.Pack_string(this.login_id);
        }
        /// <summary>
        /// Mirrors DefaultPack: unpackID must match the packID used by the sender, or the first
        /// four bytes are taken for the wrong thing.
        /// </summary>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            // Records how far the unpacker advanced, so a caller can tell how many bytes this
            // message consumed from UnpackData.
            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.uID = Unpacker.Get_uint32();
            this.cPosition = Unpacker.Get_byte();
            this.login_id = Unpacker.Get_string();
        }
        /// <summary>
        /// Produces text such as "{base},ff,3,name," when the base part is non-empty. Without a
        /// base part it produces "ff,3,name,", with each field followed by a comma.
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // Numbers are written as lowercase hex with no prefix: uID 255 becomes "ff" and
            // cPosition 10 becomes "a".
            str += this.uID.ToString("x") + ',';
            str += this.cPosition.ToString("x") + ',';
            // Strings are appended as they are; a null login_id prints as an empty field, because
            // C# concatenation treats null as empty.
            str += this.login_id + ',';
            return str;
        }
        /// <summary>
        /// Consumes p field by field. Each helper gets p by ref, so the text left over after one
        /// field is what the next field reads.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves every field at its current value.
            if (p == string.Empty)
                return true;

            // The base block is parsed only when the text opens with '{'. For "{X},ff,3,name," the
            // '{' is stripped, the base reads from "X},...", and the skip below leaves
            // "ff,3,name,".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                // The skip goes to just past the first "}," found, so the base text itself must
                // not contain that pair, or parsing resumes too early.
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseUInt(ref p, ref this.uID)) return false;
            if (!ProtocolBase.ParseByte(ref p, ref this.cPosition)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    };

    /// <summary>
    /// Client request to sell a number of copies of one hero. It carries the hero id, the count and
    /// the login string, in that wire and text order.
    /// </summary>
    public class C2M_SellHeroFromCharacter : ProtocolBase
    {
        public C2M_SellHeroFromCharacter()
        {
            this.ID = ProtocolID.C2M_SellHeroFromCharacter;
        }

        public uint uHeroID;
        public uint uSellNum;
        public string login_id;


        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Both numbers are unsigned 32-bit values, so the count cannot arrive negative.
            packer.Pack_uint32(this.uHeroID);
            packer.Pack_uint32(this.uSellNum);
            packer.Pack_string(this.login_id);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.uHeroID = Unpacker.Get_uint32();
            this.uSellNum = Unpacker.Get_uint32();
            this.login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            str += this.uHeroID.ToString("x") + ',';
            str += this.uSellNum.ToString("x") + ',';
            str += this.login_id + ',';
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
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseUInt(ref p, ref this.uHeroID)) return false;
            if (!ProtocolBase.ParseUInt(ref p, ref this.uSellNum)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }

    /// <summary>
    /// Server reply to the character sell request, holding only the signed amount returned in
    /// getMoney.
    /// </summary>
    public class M2C_SellHeroFromCharacter : ProtocolBase
    {
        public M2C_SellHeroFromCharacter()
        {
            this.ID = ProtocolID.M2C_SellHeroFromCharacter;
        }

        public int getMoney;

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Signed 32-bit, unlike the unsigned fields of the request.
            packer.Pack_int32(this.getMoney);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.getMoney = Unpacker.Get_int32();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // Hex of a signed int shows its two's-complement bits, so -10 prints as "fffffff6",
            // not "-a".
            str += this.getMoney.ToString("x") + ',';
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
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseInt(ref p, ref this.getMoney)) return false;
            return true;
        }
    }

    /// <summary>
    /// Message from the game server that carries a login id and a hero list string.
    /// </summary>
    public class M2A_SaveBuyHero : ProtocolBase
    {
        public M2A_SaveBuyHero()
        {
            this.ID = ProtocolID.M2A_SaveBuyHero;
        }

        /// <summary>
        /// Here login_id is a long packed with Pack_int64. The C2M requests carry it as a string,
        /// so the two forms are not interchangeable on the wire.
        /// </summary>
        public long login_id;
        public string pHeroList;


        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            packer.Pack_string(this.pHeroList);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            this.pHeroList = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            str += this.login_id.ToString("x") + ',';
            str += this.pHeroList + ',';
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
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref this.login_id)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.pHeroList)) return false;
            return true;
        }
    }

    /// <summary>
    /// Same layout as M2A_SaveBuyHero, a long login_id followed by the hero list string; only the
    /// ProtocolID set in the constructor tells the two apart.
    /// </summary>
    public class M2A_SaveSellHero : ProtocolBase
    {
        public M2A_SaveSellHero()
        {
            this.ID = ProtocolID.M2A_SaveSellHero;
        }

        public long login_id;
        public string pHeroList;

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(this.login_id);
            packer.Pack_string(this.pHeroList);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            this.login_id = Unpacker.Get_int64();
            this.pHeroList = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            str += this.login_id.ToString("x") + ',';
            str += this.pHeroList + ',';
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
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref this.login_id)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.pHeroList)) return false;
            return true;
        }
    }

    /// <summary>
    /// Server reply to a sale. It carries the affected hero record, a money value, the hero list
    /// string, two flags and a one-byte type.
    /// </summary>
    public class M2C_SellHero : ProtocolBase
    {
        public M2C_SellHero()
        {
            this.ID = ProtocolID.M2C_SellHero;
        }

        public DB_HERO_DATA HeroData;
        public int nMoney;
        public string pHeroList;
        public bool bSellOrReset;
        public byte cType;
        public bool bMoneyOrPoint;

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The hero record is packed through its own PackMembers without its ID prefix, so the
            // reader must already know it is a DB_HERO_DATA. UnpackMembers does exactly that with
            // GetProtocolBase<DB_HERO_DATA>(false).
            packer.PackProtocolBase(this.HeroData, false);
            packer.Pack_int32(this.nMoney);
            packer.Pack_string(this.pHeroList);
            // Two booleans sit between the byte fields. Their order relative to cType must match
            // UnpackMembers exactly.
            packer.Pack_boolean(this.bSellOrReset);
            packer.Pack_byte(this.cType);
            packer.Pack_boolean(this.bMoneyOrPoint);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Rebuilds the nested record from the same position in the stream, again without
            // reading an ID.
            this.HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            this.nMoney = Unpacker.Get_int32();
            this.pHeroList = Unpacker.Get_string();
            this.bSellOrReset = Unpacker.Get_boolean();
            this.cType = Unpacker.Get_byte();
            this.bMoneyOrPoint = Unpacker.Get_boolean();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // HeroData must be set before printing, since calling ToString on a null field throws.
            // The record is wrapped in its own "{...}," block.
            str += '{' + HeroData.ToString() + "},";
            str += this.nMoney.ToString("x") + ',';
            str += this.pHeroList + ',';
            // Booleans print as "1" or "0" rather than as True or False.
            str += (this.bSellOrReset ? "1" : "0") + ',';
            str += this.cType.ToString("x") + ',';
            str += (this.bMoneyOrPoint ? "1" : "0") + ',';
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
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // The out parameter means HeroData is replaced by whatever the parser produces, even
            // when parsing fails partway.
            if (!ProtocolBase.ParseProtocol<DB_HERO_DATA>(ref p, out this.HeroData)) return false;
            if (!ProtocolBase.ParseInt(ref p, ref this.nMoney)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.pHeroList)) return false;
            if (!ProtocolBase.ParseBool(ref p, ref this.bSellOrReset)) return false;
            if (!ProtocolBase.ParseByte(ref p, ref this.cType)) return false;
            if (!ProtocolBase.ParseBool(ref p, ref this.bMoneyOrPoint)) return false;
            return true;
        }
    }
}
