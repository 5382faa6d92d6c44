/*
 * Carries a single one-byte cIndex as a ProtocolBase message, in bytes and comma-separated text.
 * PackMembers and UnpackMembers run the base class first, then handle cIndex. DefaultToString
 * writes an optional braced base block followed by cIndex in hex, and DefaultParse reads that same
 * shape back.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_RemoveBattleTeam : ProtocolBase
    {
        public byte cIndex;

        public M2C_RemoveBattleTeam()
        {
            ID = ProtocolID.M2C_RemoveBattleTeam;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                // The ID is written only when packID is true, and DefaultUnpack needs unpackID
                // true to skip it.
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // One byte, so cIndex ranges from 0 to 255, and Get_byte in UnpackMembers reads it
            // back.
            packer.Pack_byte(cIndex);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex lands just past cIndex.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            cIndex = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // cIndex 11 is written as b,.
            pString = pString + cIndex.ToString("x") +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds and leaves cIndex unchanged.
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

            if (!ParseByte(ref p, ref  cIndex))
                return false;

            return true;
        }
    }
}
