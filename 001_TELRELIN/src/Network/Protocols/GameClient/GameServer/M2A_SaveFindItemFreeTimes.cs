/*
 * Carries a numeric login id and a free-use count for item searches, and converts them between the
 * object, a binary buffer and comma-separated hex text. DefaultPack optionally writes the message
 * ID and then calls PackMembers. PackMembers writes the base fields, then the 64-bit login_id,
 * then the one-byte cFreeTimes, and UnpackMembers reads them in the same order. DefaultToString
 * and DefaultParse handle the text form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//Find Item免费次数数据
    public class M2A_SaveFindItemFreeTimes : ProtocolBase
    {
		//登录ID

		public long login_id;

		//免费次数

		public byte cFreeTimes;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2A_SaveFindItemFreeTimes()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2A_SaveFindItemFreeTimes;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Each pack starts from a new packer, so Data contains only the present values.
            BinaryPacker packer = new BinaryPacker();
            // The message ID is written first only when packID is true, and the unpacking side
            // must pass the same flag.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			packer.Pack_int64(login_id);

			// cFreeTimes is a single byte, so counts above 255 cannot be sent in this message.
			packer.Pack_byte(cFreeTimes);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // With unpackID set, the buffer's ID overwrites the one set by the constructor.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Keeps the unpacker's end position, which tells the caller how many bytes were read.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			login_id = Unpacker.Get_int64();

			cFreeTimes = Unpacker.Get_byte();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // For example, login_id 16 and cFreeTimes 10 become "10,a,", since both are written in
            // hex.
            content = content + login_id.ToString("x") + ",";
            content = content + cFreeTimes.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true without touching either field.
            if ((p == string.Empty))
                return true;

            // If a braced base-class block comes first, the base parses it, and the text after the
            // next "}," becomes the input for this class's fields.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// Parsing follows the text order of login_id then cFreeTimes and stops with false at
			// the first failure.
			if ((!ProtocolBase.ParseLong(ref p, ref login_id)))
				return false;

			if ((!ProtocolBase.ParseByte(ref p, ref cFreeTimes)))
				return false;


            return true;
        }

    } // M2A_SaveFindItemFreeTimes
}
