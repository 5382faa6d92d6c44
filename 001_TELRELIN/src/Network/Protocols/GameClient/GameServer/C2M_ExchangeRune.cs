/*
 * Carries a 32-bit uRuneID and a login_id string as a ProtocolBase message, in both a byte-buffer
 * form and a comma-separated text form. DefaultPack and DefaultUnpack wrap PackMembers and
 * UnpackMembers, and each of those lets the base class handle its own fields first. The wire order
 * is therefore base fields, uRuneID, then login_id, and the text form keeps the same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_ExchangeRune : ProtocolBase
    {
        public uint uRuneID;
        public string login_id;

        public C2M_ExchangeRune()
        {
            // The constructor fixes ID. DefaultPack writes it as a leading uint32 only when packID
            // is true, and DefaultUnpack reads it back only when unpackID is true, so both sides
            // must pass the same flag.
            ID = ProtocolID.C2M_ExchangeRune;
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
            // Fields are read back by position, so this order must match UnpackMembers; swapping
            // the two lines on one side only would misread everything after the base fields.
            packer.Pack_uint32(uRuneID);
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

            // UnpackedIndex records where reading stopped, which shows how many bytes of
            // UnpackData this message used.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uRuneID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // Hex without a prefix: uRuneID 255 with login_id abc gives ff,abc,.
            pString = pString + uRuneID.ToString("x") +",";
            pString = pString + login_id +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves both fields unchanged.
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                // The text continues after the first "}," once base parsing is done; if there is
                // none, p stays where base parsing left it.
                int dataEnd = p.IndexOf("},");
                if (dataEnd >= 0)
                    p = p.Substring(dataEnd + 2);
            }

            if (!ParseUInt(ref p, ref  uRuneID))
                return false;

            if (!ParseString(ref p, ref  login_id))
                return false;

            return true;
        }
    }
}
