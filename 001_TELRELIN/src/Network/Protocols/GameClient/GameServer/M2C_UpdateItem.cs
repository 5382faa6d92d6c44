/*
 * Carries a single nested DB_ITEM_DATA, ItemData, as a ProtocolBase message, with the same layout
 * as M2C_Strengthening but its own ID. The base class is handled first, then ItemData through
 * PackProtocolBase and GetProtocolBase. The text form writes ItemData inside its own braces.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_UpdateItem : ProtocolBase
    {
        public DB_ITEM_DATA ItemData;

        public M2C_UpdateItem()
        {
            ID = ProtocolID.M2C_UpdateItem;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                // The ID is written ahead of the members only when packID is true.
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The false flag here and in UnpackMembers must agree.
            packer.PackProtocolBase(ItemData, false);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex accounts for the nested item bytes too.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            ItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // ItemData cannot be null here, because its ToString is called.
            pString = pString + "{" + ItemData.ToString() +"},";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and leaves ItemData unchanged.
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

            // ParseProtocol assigns the out argument ItemData on every normal return.
            if(!ParseProtocol(ref p,out ItemData))
				return false;

            return true;
        }
    }
}
