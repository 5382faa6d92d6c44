/*
 * Codec for a reply holding an int result and an int array of item IDs, the same payload as
 * A2M_GetActivityVitem without its login_id. Binary packing writes the optional U32 protocol ID,
 * the base fields, result, then the array; unpacking reads them in that order. The text form lists
 * the base fields in braces, then result in hex and the array text, each followed by a comma.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_GetActivityVitem : ProtocolBase
    {
        public int result;
        public int[] allItemID;

        public M2C_GetActivityVitem()
        {
            ID = ProtocolID.M2C_GetActivityVitem;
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

            packer.Pack_int32(result);
            // The array comes after result and is read back with GetArray_int32, so its element
            // type must stay int.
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

            // Position after the array, left for the caller.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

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

            buffer += result.ToString("x") + ",";
            buffer += ArrayToString(allItemID) + ",";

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
                // A block-local bool; the field result is filled by ParseInt further down.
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

            // Fields are parsed in the order DefaultToString wrote them. A failure returns false
            // with any field parsed before it already set.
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
