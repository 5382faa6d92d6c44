/*
 * Codec for a message whose only own field is the unsigned 32-bit sStringNumber. Packing writes an
 * optional U32 protocol ID, the base fields and the value; unpacking reads them back in that order
 * and records the end position in UnpackedIndex. The text form wraps the base text in braces and
 * writes the value in hex with a trailing comma.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_NullCheracter : ProtocolBase
    {
        public uint sStringNumber;

        public M2C_NullCheracter()
        {
            ID = ProtocolID.M2C_NullCheracter;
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

            // Written as unsigned, so values above int.MaxValue keep their meaning; it must be
            // read back with Get_uint32.
            packer.Pack_uint32(sStringNumber);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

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

            sStringNumber = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string buffer = base.DefaultToString();
            if(buffer != string.Empty)
            {
                buffer = "{" + buffer + "},";
            }

            // Example: 10 with empty base text gives "a,".
            buffer += sStringNumber.ToString("x") + ",";

            return buffer;
        }

        public override bool DefaultParse(ref string p) 
        {
            if( p == string.Empty )
            {
                // Empty text is accepted and leaves sStringNumber unchanged.
                return true;
            }

            if( p[0] == '{' )
            {
                p = p.Substring(1);
                bool result = base.DefaultParse(ref p);
                if(!result)
                {
                    return	false;
                }

                // Text up to and including the first "}," after the base parse is dropped, so
                // parsing resumes at sStringNumber.
                int i = p.IndexOf("},");
                if( i >= 0 ) 
                {
                    p = p.Substring(i + 2);
                }
            }

            if( !ParseUInt(ref p, ref sStringNumber) )
            {
                return false;
            }

            return true;
        }
    }
}
