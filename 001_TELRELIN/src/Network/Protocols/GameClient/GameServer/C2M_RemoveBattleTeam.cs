/*
 * Converts a message holding a one-byte index and a login string to and from a binary buffer and
 * comma-separated text. Pack and unpack wrap the member methods, with optional handling of a
 * leading 32-bit ID. Unpacking also records how far reading got. The text methods use the same
 * field order and wrap any base-class text in braces.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 移除上阵英雄
    /// </summary>
	public class C2M_RemoveBattleTeam
        : ProtocolBase
    {
        public byte cIndex;
        public string login_id;
        
        public C2M_RemoveBattleTeam()
        {
            ID = ProtocolID.C2M_RemoveBattleTeam;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			if ( packID )
			{
				packer.PackU32( (uint)ID );             
			}
			
			PackMembers( ref packer );
            
            Data = packer.GetBuffer();
		}
        
        public override void PackMembers( ref BinaryPacker packer )
		{
            base.PackMembers( ref packer );
			// The index goes before the login string, and UnpackMembers reads them in that order.
			packer.Pack_byte(cIndex);
			packer.Pack_string(login_id);
		}
        
        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            // unpack
            BinaryUnpacker Unpacker = new BinaryUnpacker( UnpackData );
			if ( unpackID )
            {
			    ID = (ProtocolID)Unpacker.GetU32();
            }
			
			UnpackMembers( ref Unpacker );
			
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			cIndex = Unpacker.Get_byte();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            Str += cIndex.ToString("x")+",";
            // A null login_id concatenates as an empty string, so cIndex 2 with no login gives
            // "2,,".
            Str += login_id+",";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            if ( p == string.Empty )
                return true; 
            if ( p[0] == '{' )
            {
                p = p.Substring( 1 );
                if ( !base.DefaultParse( ref p ) )
                    return false;
                // Skips to just past the first "}," left after the base parse. If there is none, p
                // stays where the base parse left it.
                int End = p.IndexOf( "}," );
                if ( End >= 0 )
                    p = p.Substring( End + 2 );
            }
            
			if ( !ProtocolBase.ParseByte( ref p, ref cIndex ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
}
