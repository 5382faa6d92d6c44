/*
 * Codec for a message whose only own field is login_id, carried as a string, unlike the 64-bit
 * login_id of the A2M and M2A messages. Packing writes the optional U32 protocol ID, the base
 * fields, then the string, and unpacking reads them in that order. The text form is the base text
 * in braces, followed by login_id and a comma.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_GetActivityVitem : ProtocolBase
    {
        public string login_id;

        public C2M_GetActivityVitem()
        {
            ID = ProtocolID.C2M_GetActivityVitem;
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

            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if( unpackID )
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // Position just past the last field read, left for the caller.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // Must stay paired with Pack_string in PackMembers, or the bytes after the base fields
            // are misread.
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string buffer = base.DefaultToString();
            if(buffer != string.Empty)
            {
                buffer = "{" + buffer + "},";
            }

            // The string is written as is, so login_id "abc" with empty base text gives "abc,".
            buffer += login_id + ",";

            return buffer;
        }

        public override bool DefaultParse(ref string p) 
        {
            // Empty input succeeds without touching login_id.
            if( p == string.Empty )
            {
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

                int i = p.IndexOf("},");
                if( i >= 0 ) 
                {
                    p = p.Substring(i + 2);
                }
            }

            if( !ParseString(ref p, ref login_id) )
            {
                return false;
            }

            return true;
        }
    }
}
