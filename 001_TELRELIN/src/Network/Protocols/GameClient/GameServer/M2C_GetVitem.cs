/*
 * Codec for a reply holding an int result and five separate int item data IDs. The binary form is
 * an optional U32 protocol ID, the base fields, then result and item1DataID through item5DataID in
 * that order; UnpackMembers reads the same six values back in the same order. The text form puts
 * the base text in braces, then the six values in hex, each followed by a comma. DefaultParse
 * reads them back in order and stops at the first value that fails.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_GetVitem : ProtocolBase
    {
        public int result;
        public int item1DataID;
        public int item2DataID;
        public int item3DataID;
        public int item4DataID;
        public int item5DataID;

        public M2C_GetVitem()
        {
            ID = ProtocolID.M2C_GetVitem;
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

            // This order must match UnpackMembers, DefaultToString and DefaultParse, so adding an
            // item field means changing all four.
            packer.Pack_int32(result);
            packer.Pack_int32(item1DataID);
            packer.Pack_int32(item2DataID);
            packer.Pack_int32(item3DataID);
            packer.Pack_int32(item4DataID);
            packer.Pack_int32(item5DataID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if( unpackID )
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // Position just after the sixth value.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            result = Unpacker.Get_int32();
            item1DataID = Unpacker.Get_int32();
            item2DataID = Unpacker.Get_int32();
            item3DataID = Unpacker.Get_int32();
            item4DataID = Unpacker.Get_int32();
            item5DataID = Unpacker.Get_int32();
        }

        public override string DefaultToString()
        {
            string buffer = base.DefaultToString();
            if(buffer != string.Empty)
            {
                buffer = "{" + buffer + "},";
            }

            // Example: result 0 and item IDs 1 to 5 with empty base text give "0,1,2,3,4,5,"; an
            // ID of 10 would be written as "a".
            buffer += result.ToString("x") + ",";
            buffer += item1DataID.ToString("x") + ",";
            buffer += item2DataID.ToString("x") + ",";
            buffer += item3DataID.ToString("x") + ",";
            buffer += item4DataID.ToString("x") + ",";
            buffer += item5DataID.ToString("x") + ",";

            return buffer;
        }

        public override bool DefaultParse(ref string p) 
        {
            if( p == string.Empty )
            {
                // Empty text counts as success and leaves all six fields unchanged.
                return true;
            }

            if( p[0] == '{' )
            {
                p = p.Substring(1);
                // A block-local result; it does not touch the field of the same name.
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

            if( !ParseInt(ref p, ref result) )
            {
                return false;
            }

            // A failure from here on returns false with result, and any item parsed before it,
            // already set from the text.
            if( !ParseInt(ref p, ref item1DataID) )
            {
                return false;
            }

            if( !ParseInt(ref p, ref item2DataID) )
            {
                return false;
            }

            if( !ParseInt(ref p, ref item3DataID) )
            {
                return false;
            }

            if( !ParseInt(ref p, ref item4DataID) )
            {
                return false;
            }

            if( !ParseInt(ref p, ref item5DataID) )
            {
                return false;
            }

            return true;
        }
    }
}
