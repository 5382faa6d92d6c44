/*
 * Carries one nested DB_HERO_DATA as a ProtocolBase message, with the same layout as M2C_HeroLvUp
 * but its own ID. The base class is packed and unpacked first, then HeroData through
 * PackProtocolBase and GetProtocolBase. The text form gives HeroData its own pair of braces after
 * any base block.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_HeroRankUp : ProtocolBase
    {
        public DB_HERO_DATA HeroData;

        public M2C_HeroRankUp()
        {
            ID = ProtocolID.M2C_HeroRankUp;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            // Data holds the finished buffer, with the ID in front when packID was true.
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The same false flag is used with GetProtocolBase when reading, and the two must stay
            // equal.
            packer.PackProtocolBase(HeroData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The nested object is read from the same unpacker, so UnpackedIndex reflects its
            // bytes too.
            HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // Calling ToString directly requires HeroData to be non-null.
            pString = pString + "{" + HeroData.ToString() +"},";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds with HeroData left unchanged.
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                int dataEnd = p.IndexOf("},");
                if (dataEnd >= 0)
                    p = p.Substring(dataEnd + 2);
            }

            // The out argument means HeroData is replaced on any normal return from ParseProtocol.
            if(!ParseProtocol(ref p,out HeroData))
				return false;

            return true;
        }
    }
}
