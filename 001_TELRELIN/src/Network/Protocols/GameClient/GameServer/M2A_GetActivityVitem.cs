/*
 * Codec for a message carrying only a 64-bit login_id after the base fields. DefaultPack writes an
 * optional U32 protocol ID before the members. DefaultUnpack must be told whether that ID is
 * present, because it reads it only when unpackID is true. DefaultToString and DefaultParse carry
 * the same fields as text, with the base part in braces first.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2A_GetActivityVitem : ProtocolBase
    {
        public long login_id;

        public M2A_GetActivityVitem()
        {
            ID = ProtocolID.M2A_GetActivityVitem;
        }

        public override void DefaultPack(bool packID) 
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override  void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_int64(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            // If the buffer holds an ID but unpackID is false, the ID bytes are read as base
            // fields and everything after them is shifted.
            if( unpackID )
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
        }

        public override string DefaultToString()
        {
            string buffer = base.DefaultToString();
            if(buffer != string.Empty)
            {
                buffer = "{" + buffer + "},";
            }

            // Hex text: login_id 4096 is written as "1000,".
            buffer += login_id.ToString("x") + ",";

            return buffer;
        }

        public override bool DefaultParse(ref string p) 
        {
            if( p == string.Empty )
            {
                return true;
            }

            if( p[0] == '{' )
            {
                p = p.Substring(1);
                // This result is local to the block. A failed base parse stops parsing here,
                // before login_id is touched.
                bool result = base.DefaultParse(ref p);
                if(!result)
                {
                    return	false;
                }

                int i = p.IndexOf("},");
                if( i >= 0 ) 
                {
                    p = p.Substring(i + 2);
                }
            }

            if( !ParseLong(ref p, ref login_id) )
            {
                return false;
            }

            return true;
        }
    }
}
