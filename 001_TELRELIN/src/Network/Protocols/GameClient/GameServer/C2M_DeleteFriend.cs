/*
 * Carries a delete-friend request made of two strings and moves it between the object, a binary
 * buffer and comma-separated text. DefaultPack optionally puts the message ID in front and then
 * calls PackMembers. PackMembers writes the base-class fields, then pInviteID, then login_id.
 * DefaultUnpack and UnpackMembers must read in that same order. DefaultToString and DefaultParse
 * give the text form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//删除好友；
    public class C2M_DeleteFriend : ProtocolBase
    {
		//邀请的id

		public string pInviteID;

		//自己的id

		public string login_id;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public C2M_DeleteFriend()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.C2M_DeleteFriend;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Each call starts from an empty packer, so Data reflects only the current fields.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is written only when packID is true, and the reader must pass a
            // matching unpackID flag.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// pInviteID goes out before login_id; swapping these lines without swapping the reads
			// in UnpackMembers would exchange the two values on arrival.
			packer.Pack_string(pInviteID);

			packer.Pack_string(login_id);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the ID read here replaces the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Keeps the position where unpacking ended, so the caller knows how many bytes this
            // message took.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			pInviteID = Unpacker.Get_string();

			login_id = Unpacker.Get_string();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // Strings are appended as they are, each followed by a comma. For example, pInviteID
            // "a" and login_id "b" with empty base content give "a,b,".
            content = content + pInviteID + ",";
            content = content + login_id + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty input is accepted as success and leaves both strings unchanged.
            if ((p == string.Empty))
                return true;

            // Base content written as {...} by DefaultToString is handed to the base parser, and
            // the text through the next "}," is dropped.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// The two strings are read in write order, and the method stops at the first one that
			// fails.
			if ((!ProtocolBase.ParseString(ref p, ref pInviteID)))
				return false;

			if ((!ProtocolBase.ParseString(ref p, ref login_id)))
				return false;


            return true;
        }

    } // C2M_DeleteFriend
}
