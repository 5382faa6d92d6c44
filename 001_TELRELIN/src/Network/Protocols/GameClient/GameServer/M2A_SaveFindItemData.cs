/*
 * Carries a record pairing a numeric login id with an item list held as one string. It converts
 * the record between the object, a binary buffer and comma-separated text. DefaultPack optionally
 * adds the message ID, then PackMembers writes the base fields, the 64-bit login_id and the
 * pFindItemList string. DefaultUnpack reads them back in that order. DefaultToString and
 * DefaultParse cover the text form, with base content wrapped in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//寻找道具的道具信息;
    public class M2A_SaveFindItemData : ProtocolBase
    {
		//登录ID

		public long login_id;

		//寻找道具列表

		public string pFindItemList;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2A_SaveFindItemData()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2A_SaveFindItemData;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // Using a new packer keeps earlier packings out of Data.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is optional; the reader must use the same setting or the login id will
            // be read from the wrong bytes.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// login_id is written as 64 bits, followed by the item list string.
			packer.Pack_int64(login_id);

			packer.Pack_string(pFindItemList);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // If requested, the ID read from the buffer replaces the one assigned in the
            // constructor.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // The final unpacker position is kept so the caller knows where this message ends.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			login_id = Unpacker.Get_int64();

			pFindItemList = Unpacker.Get_string();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // login_id 4096 with list "x" and empty base content gives "1000,x,", because the
            // number is written in hex and the string as it is.
            content = content + login_id.ToString("x") + ",";
            content = content + pFindItemList + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string parses successfully and changes nothing.
            if ((p == string.Empty))
                return true;

            // Base-class text in a leading {...} is parsed by the base and then skipped through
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

			// Returns false at the first field that fails, leaving the item list unchanged if the
			// login id fails.
			if ((!ProtocolBase.ParseLong(ref p, ref login_id)))
				return false;

			if ((!ProtocolBase.ParseString(ref p, ref pFindItemList)))
				return false;


            return true;
        }

    } // M2A_SaveFindItemData
}
