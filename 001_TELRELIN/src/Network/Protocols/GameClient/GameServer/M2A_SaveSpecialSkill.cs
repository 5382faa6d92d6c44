/*
 * Carries a 64-bit login_id and a 32-bit uSpecialSkillID as a ProtocolBase message, in binary and
 * text form. Unlike the string login_id used by other messages here, login_id is a long and is
 * packed as int64. Base fields always come first, then login_id, then uSpecialSkillID, in both the
 * byte buffer and the comma-separated text.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2A_SaveSpecialSkill : ProtocolBase
    {
        public long login_id;
        public uint uSpecialSkillID;

        public M2A_SaveSpecialSkill()
        {
            ID = ProtocolID.M2A_SaveSpecialSkill;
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
            // The field is an int64 followed by a uint32. UnpackMembers reads Get_int64 then
            // Get_uint32, so both the sizes and the order must match.
            packer.Pack_int64(login_id);
            packer.Pack_uint32(uSpecialSkillID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex records how far into UnpackData the reader got.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            uSpecialSkillID = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // A long in hex uses two's complement when negative: login_id -1 gives
            // ffffffffffffffff, while 4096 gives 1000.
            pString = pString + login_id.ToString("x") +",";
            pString = pString + uSpecialSkillID.ToString("x") +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds and leaves both fields unchanged.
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

            // ParseLong runs before ParseUInt, matching the text order. A false from either stops
            // parsing.
            if (!ParseLong(ref p, ref  login_id))
                return false;

            if (!ParseUInt(ref p, ref  uSpecialSkillID))
                return false;

            return true;
        }
    }
}
