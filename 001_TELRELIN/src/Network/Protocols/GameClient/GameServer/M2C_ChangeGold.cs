/*
 * Carries a broadcast of a 32-bit gold amount, nGold, and moves it between the object, a binary
 * buffer and hex text. DefaultPack optionally writes the message ID and then calls PackMembers,
 * which writes the base fields and then nGold. UnpackMembers reads them back in the same order.
 * DefaultToString and DefaultParse handle comma-terminated text, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//奖励金币改变广播
    public class M2C_ChangeGold : ProtocolBase
    {
		//奖励金币

		public int nGold;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangeGold()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangeGold;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Starting from a new packer means nothing from an earlier pack remains in Data.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is written only on request, and DefaultUnpack must be told the same.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// nGold is packed as a signed 32-bit integer after the base-class fields.
			packer.Pack_int32(nGold);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is true, the buffer's ID overwrites the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Keeps the unpacker's final position, so the caller knows how many bytes were
            // consumed.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			nGold = Unpacker.Get_int32();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // The amount is written in hex; 1000 becomes "3e8,".
            content = content + nGold.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string is accepted and leaves nGold as it is.
            if ((p == string.Empty))
                return true;

            // Base-class text in a leading {...} is parsed by the base, and everything through the
            // next "}," is then dropped.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// Returns false if nGold cannot be parsed from the remaining text.
			if ((!ProtocolBase.ParseInt(ref p, ref nGold)))
				return false;


            return true;
        }

    } // M2C_ChangeGold
}
