/*
 * Carries a one-byte cIndex and a login_id string as a ProtocolBase message, and converts it to
 * and from bytes and comma-separated text. The pack and unpack paths call the base class first,
 * then handle cIndex and login_id in that fixed order. DefaultToString and DefaultParse follow the
 * same order: an optional braced base block, then the two fields, each ending in a comma.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_RemovePatrolTeam : ProtocolBase
    {
        public byte cIndex;
        public string login_id;

        public C2M_RemovePatrolTeam()
        {
            ID = ProtocolID.C2M_RemovePatrolTeam;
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
            // A single byte, so cIndex holds only 0 to 255. UnpackMembers reads it back with
            // Get_byte at the same position, and the two must change together.
            packer.Pack_byte(cIndex);
            packer.Pack_string(login_id);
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
            cIndex = Unpacker.Get_byte();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            // The base text is wrapped in braces only when it is non-empty, so with no base text
            // the output begins directly with cIndex.
            if (pString != string.Empty) pString = "{" + pString + "},";

            // cIndex 10 with login_id abc gives a,abc,.
            pString = pString + cIndex.ToString("x") +",";
            pString = pString + login_id +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            // A leading '{' marks the base block that DefaultToString writes.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                int dataEnd = p.IndexOf("},");
                if (dataEnd >= 0)
                    p = p.Substring(dataEnd + 2);
            }

            // Fields are parsed in the order they were written. A false return stops here, and any
            // field already parsed keeps its new value.
            if (!ParseByte(ref p, ref  cIndex))
                return false;


            if (!ParseString(ref p, ref  login_id))
                return false;

            return true;
        }
    }
}
