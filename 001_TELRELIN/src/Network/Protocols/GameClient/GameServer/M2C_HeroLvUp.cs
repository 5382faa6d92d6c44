/*
 * Carries a single nested DB_HERO_DATA as a ProtocolBase message, in binary and text form. Packing
 * runs the base class first and then hands HeroData to PackProtocolBase. Unpacking mirrors this
 * with GetProtocolBase. The text form writes an optional braced base block and then HeroData in
 * its own braces.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_HeroLvUp : ProtocolBase
    {
        public DB_HERO_DATA HeroData;

        public M2C_HeroLvUp()
        {
            ID = ProtocolID.M2C_HeroLvUp;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                // The ID is written before the members only when packID is true.
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The false flag here must match the one given to GetProtocolBase in UnpackMembers.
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

            // UnpackedIndex ends after the nested hero data.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // HeroData must be non-null, because its ToString is called directly.
            pString = pString + "{" + HeroData.ToString() +"},";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds and leaves HeroData as it was.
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

            // As an out argument, HeroData is always reassigned by ParseProtocol on a normal
            // return, whether or not parsing succeeded.
            if(!ParseProtocol(ref p,out HeroData))
				return false;

            return true;
        }
    }
}
