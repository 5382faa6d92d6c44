/*
 * Carries a level and experience broadcast, with a one-byte cLevel and a 64-bit lExp, and converts
 * it between the object, a binary buffer and comma-separated hex text. DefaultPack optionally
 * writes the message ID and then calls PackMembers, which writes the base fields, then cLevel,
 * then lExp. UnpackMembers must read in that same order. DefaultToString and DefaultParse handle
 * the text form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//等级经验改变广播
    public class M2C_ChangeExp : ProtocolBase
    {
		//等级

		public byte cLevel;

		//玩家经验

		public long lExp;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangeExp()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangeExp;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call means Data holds only the fields as they are now.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is included only when packID is true, and readers must pass the
            // matching unpackID.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// The level goes out before the experience, so a reader that takes eight bytes first
			// would get both values wrong.
			packer.Pack_byte(cLevel);

			packer.Pack_int64(lExp);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the ID read from the buffer replaces the constructor's value.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // The unpacker's final index is kept, so the caller knows where this message's bytes
            // end.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			cLevel = Unpacker.Get_byte();

			lExp = Unpacker.Get_int64();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // Both values are written in hex. For example, cLevel 10 and lExp 1000 give "a,3e8,".
            content = content + cLevel.ToString("x") + ",";
            content = content + lExp.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and leaves level and experience unchanged.
            if ((p == string.Empty))
                return true;

            // Base-class content in a leading brace block is parsed first and then skipped past
            // its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// The level is parsed before the experience, matching the text order, and any failure
			// returns false straight away.
			if ((!ProtocolBase.ParseByte(ref p, ref cLevel)))
				return false;

			if ((!ProtocolBase.ParseLong(ref p, ref lExp)))
				return false;


            return true;
        }

    } // M2C_ChangeExp
}
