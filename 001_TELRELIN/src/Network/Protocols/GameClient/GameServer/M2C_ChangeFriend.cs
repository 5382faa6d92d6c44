/*
 * Carries a broadcast of a 32-bit friendship-point value, nFriend, and moves it between the
 * object, a binary buffer and hex text. DefaultPack optionally writes the message ID and then
 * calls PackMembers, which writes the base fields and then nFriend. DefaultUnpack reads them back
 * in the same order. DefaultToString and DefaultParse give the comma-terminated text form, with
 * base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//友情点改变广播
    public class M2C_ChangeFriend : ProtocolBase
    {
		//友情点

		public int nFriend;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangeFriend()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangeFriend;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Each pack builds a new buffer, so Data contains only the current value.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is optional; reading with a different unpackID setting would shift
            // nFriend by the size of the ID.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// nFriend is packed as a signed 32-bit integer after the base-class fields.
			packer.Pack_int32(nFriend);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // With unpackID set, the ID from the buffer overwrites the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Stores the unpacker's end position, so the caller can see how many bytes this
            // message took.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			nFriend = Unpacker.Get_int32();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // For example, 300 is written as "12c,", and a negative value such as -1 appears as
            // "ffffffff," because of two's complement hex.
            content = content + nFriend.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and leaves nFriend unchanged.
            if ((p == string.Empty))
                return true;

            // Any leading {...} base-class block is parsed by the base, then skipped through the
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

			// Returns false if the single int field cannot be parsed.
			if ((!ProtocolBase.ParseInt(ref p, ref nFriend)))
				return false;


            return true;
        }

    } // M2C_ChangeFriend
}
