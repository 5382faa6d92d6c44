/*
 * Carries a record with a numeric login id and a free-use count for skill changes. It converts
 * that record between the object, a binary buffer and comma-separated hex text. DefaultPack
 * optionally writes the message ID and then calls PackMembers, which writes the base fields, the
 * 64-bit login_id and then the one-byte cFreeTimes. DefaultUnpack reads them back in the same
 * order. DefaultToString and DefaultParse handle the text form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//技能更改免费次数数据
    public class M2A_SaveChangeSkillFreeTimes : ProtocolBase
    {
		//登录ID

		public long login_id;

		//免费次数

		public byte cFreeTimes;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2A_SaveChangeSkillFreeTimes()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2A_SaveChangeSkillFreeTimes;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call means Data reflects only the current values.
            BinaryPacker packer = new BinaryPacker();
            // The ID is put in front only when packID is true, and the reader must pass the
            // matching flag.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// login_id is packed as a 64-bit integer and cFreeTimes as one byte, so the count is
			// limited to 0–255.
			packer.Pack_int64(login_id);

			packer.Pack_byte(cFreeTimes);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the buffer's ID overwrites the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Remembers how far the unpacker advanced, so the caller can find any data that
            // follows this message.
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
            // Hex formatting shows a negative long as its two's complement, so -1 becomes
            // "ffffffffffffffff". login_id 255 with cFreeTimes 3 gives "ff,3,".
            content = content + login_id.ToString("x") + ",";
            content = content + cFreeTimes.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and keeps the current field values.
            if ((p == string.Empty))
                return true;

            // A braced prefix holds base-class text; after the base parses it, the remainder
            // through the next "}," is removed.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// login_id is parsed before cFreeTimes, matching the text layout, and the first
			// failure ends the parse with false.
			if ((!ProtocolBase.ParseLong(ref p, ref login_id)))
				return false;

			if ((!ProtocolBase.ParseByte(ref p, ref cFreeTimes)))
				return false;


            return true;
        }

    } // M2A_SaveChangeSkillFreeTimes
}
