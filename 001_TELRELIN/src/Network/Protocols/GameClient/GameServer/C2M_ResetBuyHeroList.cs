/*
 * Carries a request to reset the market's hero purchase list, holding only a login id string, and
 * converts it to and from a binary buffer and a text form. DefaultPack optionally writes the
 * message ID, then PackMembers writes the base fields followed by login_id. DefaultUnpack reads
 * them back in the same order through UnpackMembers. DefaultToString and DefaultParse handle the
 * comma-terminated text, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//重置市场购买英雄列表
    public class C2M_ResetBuyHeroList : ProtocolBase
    {
		//登录id

		public string login_id;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public C2M_ResetBuyHeroList()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.C2M_ResetBuyHeroList;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call keeps Data free of earlier contents.
            BinaryPacker packer = new BinaryPacker();
            // The ID is packed first only on request; DefaultUnpack must be called with the same
            // choice for login_id to be read correctly.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// login_id is the only field after the base-class fields.
			packer.Pack_string(login_id);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When the ID is read from the buffer, it overwrites the value set in the constructor.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Stores the position reached by the unpacker, which tells the caller how many bytes
            // this message consumed.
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
            // With empty base content, login_id "u1" is written as "u1,".
            content = content + login_id + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty text is a successful parse that leaves login_id unchanged.
            if ((p == string.Empty))
                return true;

            // Any leading {...} block belongs to the base class; it is parsed there and then
            // skipped through its closing "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// A parse failure here returns false, and login_id then holds whatever ParseString
			// left.
			if ((!ProtocolBase.ParseString(ref p, ref login_id)))
				return false;


            return true;
        }

    } // C2M_ResetBuyHeroList
}
