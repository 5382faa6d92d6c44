/*
 * Carries a broadcast of a 32-bit amount, nGodGift, and converts it between the object, a binary
 * buffer and hex text. DefaultPack optionally writes the message ID and then calls PackMembers,
 * which writes the base fields followed by nGodGift. DefaultUnpack reads them back in that order
 * through UnpackMembers. DefaultToString and DefaultParse produce and read comma-terminated text,
 * with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//女神礼券变化广播
    public class M2C_ChangeGodGift : ProtocolBase
    {
		//女神礼卷

		public int nGodGift;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangeGodGift()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangeGodGift;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer on every call keeps Data limited to the present value.
            BinaryPacker packer = new BinaryPacker();
            // The message ID is prepended only when packID is true, and the reader must agree.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// nGodGift is a signed 32-bit integer and is the last item in the buffer.
			packer.Pack_int32(nGodGift);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // If unpackID is set, the ID read from the buffer replaces the constructor's value.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Records how far the unpacker read, which marks the end of this message in
            // UnpackData.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			nGodGift = Unpacker.Get_int32();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // The amount is written in hex; 50 becomes "32,".
            content = content + nGodGift.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true without changing nGodGift.
            if ((p == string.Empty))
                return true;

            // A braced base-class block is handed to the base parser, and the text is then
            // advanced past its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// The method returns false when nGodGift cannot be parsed.
			if ((!ProtocolBase.ParseInt(ref p, ref nGodGift)))
				return false;


            return true;
        }

    } // M2C_ChangeGodGift
}
