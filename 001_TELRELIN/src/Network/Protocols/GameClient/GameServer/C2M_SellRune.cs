/*
 * Carries an array of 64-bit rune uids and a login_id string as a ProtocolBase message, in binary
 * and text form. PackMembers and UnpackMembers let the base class go first, then move lRuneUID and
 * login_id in that order. DefaultToString writes the whole array as one comma-terminated item, and
 * DefaultParse reads the text back in the same sequence.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_SellRune : ProtocolBase
    {
        public long[] lRuneUID;
        public string login_id;

        public C2M_SellRune()
        {
            ID = ProtocolID.C2M_SellRune;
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
            // PackArray here pairs with GetArray_int64 in UnpackMembers, so the element type must
            // stay long on both sides for the bytes to line up.
            packer.PackArray(lRuneUID);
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

            // UnpackedIndex keeps the reader position after the last field.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            lRuneUID = Unpacker.GetArray_int64();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // ArrayToString turns the whole array into a single item, and one comma follows it.
            pString = pString + ArrayToString(lRuneUID) +",";
            pString = pString + login_id +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input is accepted with no fields changed.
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

            // Because lRuneUID is an out argument, ParseArray must assign it on every normal
            // return, so its old value is replaced even when parsing fails.
            if(!ParseArray(ref p,out lRuneUID))
				return false;

            if (!ParseString(ref p, ref  login_id))
                return false;

            return true;
        }
    }
}
