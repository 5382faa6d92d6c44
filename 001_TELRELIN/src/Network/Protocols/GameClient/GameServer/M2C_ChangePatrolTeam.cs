/*
 * Carries a 32-bit NewHero and a one-byte cIndex as a ProtocolBase message, using the same layout
 * as M2C_ChangeBattleTeam but its own ID. The base class is packed and unpacked first, then
 * NewHero and cIndex. The comma-separated text form repeats that order, with an optional braced
 * base block in front.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_ChangePatrolTeam : ProtocolBase
    {
        public uint NewHero;
        public byte cIndex;

        public M2C_ChangePatrolTeam()
        {
            // The ID set here is what DefaultPack writes first when packID is true.
            ID = ProtocolID.M2C_ChangePatrolTeam;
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
            // UnpackMembers reads the uint32 and then the byte, so the two methods must keep this
            // order and these sizes in step.
            packer.Pack_uint32(NewHero);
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

            // UnpackedIndex keeps the position after cIndex.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            NewHero = Unpacker.Get_uint32();
            cIndex = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // In hex, NewHero 4096 and cIndex 15 give 1000,f,.
            pString = pString + NewHero.ToString("x") +",";
            pString = pString + cIndex.ToString("x") +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                int dataEnd = p.IndexOf("},");
                // The text continues after the first "},", which closes the base block.
                if (dataEnd >= 0)
                    p = p.Substring(dataEnd + 2);
            }

            // A false from either parse step ends parsing, and fields already read keep their new
            // values.
            if (!ParseUInt(ref p, ref  NewHero))
                return false;

            if (!ParseByte(ref p, ref  cIndex))
                return false;

            return true;
        }
    }
}
