/*
 * Carries a broadcast of two 32-bit counts, nPoint and nFreePoint, and converts them between the
 * object, a binary buffer and comma-separated hex text. DefaultPack optionally writes the message
 * ID and then calls PackMembers. PackMembers writes the base fields, then nPoint, then nFreePoint,
 * and UnpackMembers must read in exactly that order. DefaultToString and DefaultParse handle the
 * text form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//点数改变广播
    public class M2C_ChangePoint : ProtocolBase
    {
		//点数

		public int nPoint;

		//自由点数

		public int nFreePoint;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangePoint()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangePoint;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call means Data holds only the current pair of values.
            BinaryPacker packer = new BinaryPacker();
            // The ID prefix is present only when packID is true, and the reader's flag must match.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// nPoint goes out before nFreePoint. Both are the same size, so a mismatched order on
			// the reading side would swap the values without any error.
			packer.Pack_int32(nPoint);

			packer.Pack_int32(nFreePoint);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // If unpackID is set, the ID from the buffer replaces the one set in the constructor.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Stores the end position of unpacking, so the caller can locate any bytes after this
            // message.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			nPoint = Unpacker.Get_int32();

			nFreePoint = Unpacker.Get_int32();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // For example, nPoint 16 and nFreePoint 5 give "10,5,", because both are written in
            // hex.
            content = content + nPoint.ToString("x") + ",";
            content = content + nFreePoint.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and leaves both counts unchanged.
            if ((p == string.Empty))
                return true;

            // A leading brace block is the base class's text. It is parsed there and skipped up to
            // and including its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// The two ints are parsed in write order, and a failure on the first leaves nFreePoint
			// untouched.
			if ((!ProtocolBase.ParseInt(ref p, ref nPoint)))
				return false;

			if ((!ProtocolBase.ParseInt(ref p, ref nFreePoint)))
				return false;


            return true;
        }

    } // M2C_ChangePoint
}
