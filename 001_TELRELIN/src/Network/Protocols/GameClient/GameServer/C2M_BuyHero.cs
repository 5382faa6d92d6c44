/*
 * Carries a hero purchase request with a hero id, a slot byte and a login id string, and converts
 * it between the object, a binary buffer and a comma-separated text form. DefaultPack and
 * DefaultUnpack wrap PackMembers and UnpackMembers. Those write and read the base-class fields
 * first, then uID, cPosition and login_id, in a fixed order that both sides must share.
 * DefaultToString and DefaultParse mirror this for text, wrapping any base-class content in
 * braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//购买英雄
    public class C2M_BuyHero : ProtocolBase
    {
		//英雄id

		public uint uID;

		//要占据的格位

		public byte cPosition;

		//登录id

		public string login_id;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public C2M_BuyHero()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.C2M_BuyHero;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer is made on each call, so Data holds only the current field values and
            // nothing from an earlier packing.
            BinaryPacker packer = new BinaryPacker();
            // The message ID is written ahead of the fields only when packID is true; the reader
            // must pass the same flag to DefaultUnpack, or every later field is read from the
            // wrong offset.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            // Data is replaced here, so any buffer from a previous pack is dropped.
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// Fields go out as uID, then cPosition, then login_id; UnpackMembers reads them back
			// in exactly this order.
			packer.Pack_uint32(uID);

			packer.Pack_byte(cPosition);

			packer.Pack_string(login_id);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the ID read from the buffer overwrites the one set by the
            // constructor.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Records where reading stopped, so a caller can tell how much of UnpackData this
            // message used.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			uID = Unpacker.Get_uint32();

			cPosition = Unpacker.Get_byte();

			login_id = Unpacker.Get_string();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            // Base-class text is wrapped as {...}, so DefaultParse can recognise it and skip it.
            if ((content != string.Empty))
                content = '{' + content + "},";
            // Numbers are written as unpadded lowercase hex. For example, uID 26 and cPosition 2
            // with login_id "u1" and empty base content give "1a,2,u1,".
            content = content + uID.ToString("x") + ",";
            content = content + cPosition.ToString("x") + ",";
            content = content + login_id + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves every field at its current value.
            if ((p == string.Empty))
                return true;

            // A leading brace marks base-class content. It is stripped, the base parses it, and
            // then everything up to and including the next "}," is skipped.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                // If no "}," is found, p stays as the base parser left it.
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// Fields are parsed in the order DefaultToString writes them. The first failure
			// returns false and leaves the later fields unchanged.
			if ((!ProtocolBase.ParseUInt(ref p, ref uID)))
				return false;

			if ((!ProtocolBase.ParseByte(ref p, ref cPosition)))
				return false;

			if ((!ProtocolBase.ParseString(ref p, ref login_id)))
				return false;


            return true;
        }

    } // C2M_BuyHero
}
