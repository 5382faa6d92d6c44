/*
 * Carries a single nested DB_ITEM_DATA, EquipData, as a ProtocolBase message, in binary and text
 * form. Packing runs the base class and then hands EquipData to PackProtocolBase. Unpacking
 * reverses this with GetProtocolBase. The text form gives EquipData its own braces after any base
 * block.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_Strengthening : ProtocolBase
    {
        public DB_ITEM_DATA EquipData;

        public M2C_Strengthening()
        {
            ID = ProtocolID.M2C_Strengthening;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                // The leading uint32 ID is present only when packID is true.
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The false flag must match the one given to GetProtocolBase in UnpackMembers, or the
            // nested item bytes will not line up.
            packer.PackProtocolBase(EquipData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex includes the nested item bytes.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            EquipData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // EquipData must be non-null here, because ToString is called on it.
            pString = pString + "{" + EquipData.ToString() +"},";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds and leaves EquipData unchanged.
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

            // Being an out argument, EquipData is always reassigned by ParseProtocol on a normal
            // return.
            if(!ParseProtocol(ref p,out EquipData))
				return false;

            return true;
        }
    }
}
