/*
 * Carries a request to reset the market's hero sale list, holding only a login id string, and
 * moves it between the object, a binary buffer and a text form. DefaultPack optionally writes the
 * message ID and then calls PackMembers, which writes the base fields and then login_id.
 * DefaultUnpack and UnpackMembers read in that same order. DefaultToString and DefaultParse
 * produce and consume comma-terminated text, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//重置市场出售英雄列表
    public class C2M_ResetSellHeroList : ProtocolBase
    {
		//登录id

		public string login_id;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public C2M_ResetSellHeroList()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.C2M_ResetSellHeroList;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Starting from a new packer means Data holds only this call's output.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is optional, and the reading side must agree on whether it is present.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// login_id follows the base-class fields and is the last item in the buffer.
			packer.Pack_string(login_id);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // If unpackID is true, the ID in the buffer replaces the one the constructor set.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex ends up at the unpacker's final position, which marks the end of this
            // message in UnpackData.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			login_id = Unpacker.Get_string();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // For example, login_id "u1" with no base content yields "u1,".
            content = content + login_id + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string is treated as nothing to parse and returns true.
            if ((p == string.Empty))
                return true;

            // The base class parses its own braced block, and the text is then advanced past the
            // first "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// Returns false as soon as the login id cannot be parsed.
			if ((!ProtocolBase.ParseString(ref p, ref login_id)))
				return false;


            return true;
        }

    } // C2M_ResetSellHeroList
}
