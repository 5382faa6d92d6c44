/*
 * Defines the messages for buying money and the hero purchase reply. Each class assigns its
 * ProtocolID in the constructor and keeps its payload in public fields. It writes and reads those
 * fields in one fixed order, after the ProtocolBase members, for both the binary form (PackMembers
 * and UnpackMembers) and the comma-separated text form (DefaultToString and DefaultParse).
 * DefaultPack and DefaultUnpack wrap the member methods with an optional leading 32-bit ID, and
 * DefaultUnpack records how many bytes it consumed in UnpackedIndex.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Client request whose only payload is the login string.
    /// </summary>
    public class C2M_BuyMoney : ProtocolBase
    {
        public C2M_BuyMoney()
        {
            this.ID = ProtocolID.C2M_BuyMoney;
        }

        public string login_id;

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            // Data is replaced by a new buffer on every call, so it reflects only the latest field
            // values.
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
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
            // Reads the string at the same position PackMembers wrote it, directly after the base
            // members.
            this.login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // A null login_id prints as an empty field followed by the comma.
            str += this.login_id + ',';
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            // Empty text is accepted and leaves login_id unchanged.
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                // Resumes after the first "}," following the base block. With "{B},name," the
                // remaining text becomes "name,".
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ProtocolBase.ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }

    /// <summary>
    /// Message from the game server carrying a 64-bit login id and a one-byte purchase counter.
    /// </summary>
    public class M2A_BuyMoney : ProtocolBase
    {
        public M2A_BuyMoney()
        {
            this.ID = ProtocolID.M2A_BuyMoney;
        }

        public long login_id;
        public byte cBuyMoneyTimes;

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
            // Packed with Pack_int64 here, whereas the client request carries login_id as a
            // string.
            packer.Pack_int64(this.login_id);
            // cBuyMoneyTimes is a byte, so it holds 0 to 255; arithmetic on it elsewhere wraps
            // past 255 unless it is checked.
            packer.Pack_byte(this.cBuyMoneyTimes);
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
            this.cBuyMoneyTimes = Unpacker.Get_byte();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            str += this.login_id.ToString("x") + ',';
            // Printed as hex: a counter of 10 shows as "a" and 255 as "ff".
            str += this.cBuyMoneyTimes.ToString("x") + ',';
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
            if (!ProtocolBase.ParseByte(ref p, ref this.cBuyMoneyTimes)) return false;
            return true;
        }
    };

    /// <summary>
    /// Reply to the client carrying the same one-byte purchase counter as M2A_BuyMoney, without the
    /// login id.
    /// </summary>
    public class M2C_BuyMoney : ProtocolBase
    {
        public M2C_BuyMoney()
        {
            this.ID = ProtocolID.M2C_BuyMoney;
        }

        public byte cBuyMoneyTimes;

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
            // Only one byte follows the base members, so the unpacked message is short and
            // UnpackedIndex ends just past it.
            packer.Pack_byte(this.cBuyMoneyTimes);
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
            this.cBuyMoneyTimes = Unpacker.Get_byte();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            str += this.cBuyMoneyTimes.ToString("x") + ',';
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
            if (!ProtocolBase.ParseByte(ref p, ref this.cBuyMoneyTimes)) return false;
            return true;
        }
    };

    /// <summary>
    /// Reply carrying one hero record and the hero list string.
    /// </summary>
    public class M2C_BuyHero : ProtocolBase
    {
        public M2C_BuyHero()
        {
            this.ID = ProtocolID.M2C_BuyHero;
        }

        public DB_HERO_DATA HeroData;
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
            // The record is embedded without its ProtocolID. The reader relies on knowing the type
            // and calls GetProtocolBase<DB_HERO_DATA>(false) at the same position.
            packer.PackProtocolBase(this.HeroData, false);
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
            this.HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            this.pHeroList = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // HeroData must be non-null here, because ToString is called on it directly.
            str += '{' + HeroData.ToString() + "},";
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
            // Parsing replaces HeroData through the out parameter before the list string is read.
            if (!ProtocolBase.ParseProtocol<DB_HERO_DATA>(ref p, out this.HeroData)) return false;
            if (!ProtocolBase.ParseString(ref p, ref this.pHeroList)) return false;
            return true;
        }
    }
}
