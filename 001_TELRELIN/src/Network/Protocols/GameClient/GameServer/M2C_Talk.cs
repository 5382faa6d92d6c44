/*
 * Carries an array of TalkObj objects and an array of 64-bit pTalkTime values as a ProtocolBase
 * message, in binary and text form. After the base class, PackMembers writes TalkObjs as a
 * ProtocolBase array and then pTalkTime. UnpackMembers reads them back in the same order, with
 * GetArray_ProtocolBase and GetArray_int64. In the text form, each array becomes one
 * comma-terminated item.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_Talk : ProtocolBase
    {
        public TalkObj[] TalkObjs;
        public long[] pTalkTime;

        public M2C_Talk()
        {
            ID = ProtocolID.M2C_Talk;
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
            // The cast makes TalkObjs go through the ProtocolBase[] overload of PackArray, which
            // UnpackMembers matches with GetArray_ProtocolBase<TalkObj>.
            packer.PackArray((ProtocolBase[])TalkObjs);
            // The long array comes second and pairs with GetArray_int64 when reading.
            packer.PackArray(pTalkTime);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex ends after the second array.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            TalkObjs = Unpacker.GetArray_ProtocolBase<TalkObj>();
            pTalkTime = Unpacker.GetArray_int64();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // Each array is turned into one item by ArrayToString, with one comma after it.
            pString = pString + ArrayToString((ProtocolBase[])TalkObjs) +",";
            pString = pString + ArrayToString(pTalkTime) +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds, and both arrays keep their current references.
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

            // Both ParseArray calls use out arguments, so each array is reassigned on a normal
            // return, and a false from the first stops before pTalkTime is touched.
            if(!ParseArray(ref p,out TalkObjs))
				return false;

            if(!ParseArray(ref p,out pTalkTime))
				return false;

            return true;
        }
    }
}
