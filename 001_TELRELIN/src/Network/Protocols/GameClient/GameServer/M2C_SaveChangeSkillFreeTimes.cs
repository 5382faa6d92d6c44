/*
 * Carries a one-byte free-use count for skill changes, without a login id, and converts it between
 * the object, a binary buffer and hex text. DefaultPack optionally writes the message ID and then
 * calls PackMembers, which writes the base fields and then cFreeTimes. DefaultUnpack reads them
 * back in that order. DefaultToString and DefaultParse handle comma-terminated text, with base
 * content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//技能更改免费次数数据
    public class M2C_SaveChangeSkillFreeTimes : ProtocolBase
    {
		//免费次数

		public byte cFreeTimes;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_SaveChangeSkillFreeTimes()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_SaveChangeSkillFreeTimes;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Each call starts from a new packer, so Data contains only the present count.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is optional, and the reader must use the matching unpackID.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// cFreeTimes is one byte, so the count is limited to 0–255.
			packer.Pack_byte(cFreeTimes);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // With unpackID set, the ID from the buffer replaces the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Saves how far the unpacker read, so the caller knows the size of this message in the
            // buffer.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			cFreeTimes = Unpacker.Get_byte();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // The count is written in hex; 10 becomes "a,".
            content = content + cFreeTimes.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and leaves cFreeTimes unchanged.
            if ((p == string.Empty))
                return true;

            // A leading {...} block is base-class text, which is parsed by the base and then
            // skipped through its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// Returns false if the single byte field cannot be parsed.
			if ((!ProtocolBase.ParseByte(ref p, ref cFreeTimes)))
				return false;


            return true;
        }

    } // M2C_SaveChangeSkillFreeTimes
}
