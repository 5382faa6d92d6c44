/*
 * Binary and text codec for one message carrying a 64-bit login_id, an int result code and an int
 * array of item IDs. DefaultPack optionally writes the protocol ID as a U32, then PackMembers
 * writes the base fields followed by these three in fixed order. DefaultUnpack reads them back in
 * the same order and records how far it read in UnpackedIndex. DefaultToString and DefaultParse
 * form the text pair: base fields in braces, then each field followed by a comma.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class A2M_GetActivityVitem : ProtocolBase
    {
        public long login_id;
        public int result;
        public int[] allItemID;

        public A2M_GetActivityVitem()
        {
            ID = ProtocolID.A2M_GetActivityVitem;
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
            // Base fields go first. UnpackMembers must read in exactly this order or every later
            // field is misread.
            base.PackMembers(ref packer);

            packer.Pack_int64(login_id);
            packer.Pack_int32(result);
            packer.PackArray(allItemID);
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

            login_id = Unpacker.Get_int64();
            result = Unpacker.Get_int32();
            allItemID = Unpacker.GetArray_int32();
        }

        public override string DefaultToString()
        {
            string buffer = base.DefaultToString();
            if(buffer != string.Empty)
            {
                buffer = "{" + buffer + "},";
            }

            // Numbers are written in hex, so login_id 255 and result 0 give "ff,0,". A negative
            // int comes out as its two's complement, so -1 is written as ffffffff.
            buffer += login_id.ToString("x") + ",";
            buffer += result.ToString("x") + ",";
            buffer += ArrayToString(allItemID) + ",";

            return buffer;
        }

        public override bool DefaultParse(ref string p) 
        {
            // An empty string parses as success and leaves every field as it was.
            if( p == string.Empty )
            {
                return true;
            }

            if( p[0] == '{' )
            {
                p = p.Substring(1);
                // This result is a local of this block; the ParseInt below fills the field of the
                // same name.
                bool result = base.DefaultParse(ref p);
                if(!result)
                {
                    return	false;
                }

                int i = p.IndexOf("},");
                if( i >= 0 ) 
                {
                    // Skips past the text that closes the base section so parsing resumes at
                    // login_id.
                    p = p.Substring(i + 2);
                }
            }

            if( !ParseLong(ref p, ref login_id) )
            {
                return false;
            }

            if( !ParseInt(ref p, ref result) )
            {
                return false;
            }

            if( !ParseArray(ref p, out allItemID) )
            {
                return false;
            }

            return true;
        }
    }
}
