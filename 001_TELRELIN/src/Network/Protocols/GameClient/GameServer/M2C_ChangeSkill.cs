/*
 * Carries a 32-bit uNewSpecialID and two single-byte counters, cFreeTimes and cVIPFreeTimes, as a
 * ProtocolBase message in binary and text form. Packing and unpacking both run the base class
 * first, then these three fields in a fixed order. DefaultToString writes each value in lowercase
 * hex, and DefaultParse expects them back in the same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_ChangeSkill : ProtocolBase
    {
        public uint uNewSpecialID;
        public byte cFreeTimes;
        public byte cVIPFreeTimes;

        public M2C_ChangeSkill()
        {
            ID = ProtocolID.M2C_ChangeSkill;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The layout is a uint32 followed by two bytes; UnpackMembers reads it as Get_uint32,
            // Get_byte, Get_byte. Both counters are bytes, so each holds at most 255.
            packer.Pack_uint32(uNewSpecialID);
            packer.Pack_byte(cFreeTimes);
            packer.Pack_byte(cVIPFreeTimes);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex marks where reading ended, after cVIPFreeTimes.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uNewSpecialID = Unpacker.Get_uint32();
            cFreeTimes = Unpacker.Get_byte();
            cVIPFreeTimes = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // uNewSpecialID 1000, cFreeTimes 3 and cVIPFreeTimes 12 give 3e8,3,c,.
            pString = pString + uNewSpecialID.ToString("x") +",";
            pString = pString + cFreeTimes.ToString("x") +",";
            pString = pString + cVIPFreeTimes.ToString("x") +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds with all three fields unchanged.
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

            // Parsing runs in the write order, and any false stops it early with only the earlier
            // fields updated.
            if (!ParseUInt(ref p, ref  uNewSpecialID))
                return false;

            if (!ParseByte(ref p, ref  cFreeTimes))
                return false;

            if (!ParseByte(ref p, ref  cVIPFreeTimes))
                return false;

            return true;
        }
    }
}
