/*
 * Carries a broadcast with one 64-bit value, lFullApTime, and moves it between the object, a
 * binary buffer and a hex text form. DefaultPack optionally writes the message ID and then calls
 * PackMembers, which writes the base fields followed by lFullApTime. DefaultUnpack reads them back
 * through UnpackMembers in the same order. DefaultToString and DefaultParse convert to and from
 * comma-terminated text, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//耐力改变广播
    public class M2C_ChangeAP : ProtocolBase
    {
		//耐力满时的秒数

		public long lFullApTime;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_ChangeAP()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_ChangeAP;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer for each call keeps stale bytes out of Data.
            BinaryPacker packer = new BinaryPacker();
            // The ID comes first only when packID is true, and the receiver's unpackID flag must
            // match.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// lFullApTime is packed as a 64-bit signed integer after the base-class fields.
			packer.Pack_int64(lFullApTime);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // If unpackID is true, the ID from the buffer replaces the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Saves where unpacking stopped, so the caller can tell how much of the buffer this
            // message used.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			lFullApTime = Unpacker.Get_int64();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // The value is written in hex; 3600 becomes "e10,".
            content = content + lFullApTime.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and keeps lFullApTime as it is.
            if ((p == string.Empty))
                return true;

            // A leading {...} block holds base-class text. It is parsed by the base and skipped up
            // to and including its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// A parse failure on the single field returns false.
			if ((!ProtocolBase.ParseLong(ref p, ref lFullApTime)))
				return false;


            return true;
        }

    } // M2C_ChangeAP
}
