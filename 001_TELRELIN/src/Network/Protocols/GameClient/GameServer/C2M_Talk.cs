/*
 * Carries a pTalk string, a bFirstLoad flag and a login_id string as a ProtocolBase message,
 * converting it to and from bytes and comma-separated text. Packing and unpacking run the base
 * class first, then these three fields in a fixed order. DefaultToString and DefaultParse keep
 * that order, and the flag appears in the text as 1 or 0.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_Talk : ProtocolBase
    {
        public string pTalk;
        public bool bFirstLoad;
        public string login_id;

        public C2M_Talk()
        {
            ID = ProtocolID.C2M_Talk;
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
            packer.Pack_string(pTalk);
            // The boolean sits between the two strings, and UnpackMembers reads Get_string,
            // Get_boolean, Get_string in exactly that order; reordering one side alone would shift
            // every later field.
            packer.Pack_boolean(bFirstLoad);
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
            pTalk = Unpacker.Get_string();
            bFirstLoad = Unpacker.Get_boolean();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // pTalk is written as-is, followed by a comma. A null string adds nothing, because
            // string concatenation treats null as empty.
            pString = pString + pTalk +",";
            // The flag is written as 1 or 0, not as True or False. For example, pTalk hi,
            // bFirstLoad true and login_id abc give hi,1,abc,.
            if(bFirstLoad == true)
			{
				pString = pString + "1"+ ",";
			}
            else
			{
				pString = pString + "0"+ ",";
			}
            pString = pString + login_id +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and leaves all three fields unchanged.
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

            // Parsing mirrors DefaultToString: string, bool, string. The first failure returns
            // false, and the fields parsed before it keep their new values.
            if (!ParseString(ref p, ref pTalk))
                return false;


            if (!ParseBool(ref p, ref bFirstLoad))
                return false;

            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
    }
}
