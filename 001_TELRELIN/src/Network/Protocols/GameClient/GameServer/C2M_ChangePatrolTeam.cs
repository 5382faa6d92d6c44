/*
 * Converts a message holding a hero number, a one-byte slot index and a login string into a binary
 * buffer or comma-separated text, and back. Packing writes an optional 32-bit ID, then the
 * base-class fields, then this class's fields. Unpacking reads them in that same order. Adding or
 * reordering a field therefore needs matching changes in PackMembers, UnpackMembers,
 * DefaultToString and DefaultParse.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 替换巡逻队员
    /// </summary>
	public class C2M_ChangePatrolTeam
        : ProtocolBase
    {
        public uint NewHero;
        /// <summary>
        /// A byte, so only values 0 to 255 fit; wider values need an explicit cast before
        /// assignment.
        /// </summary>
        public byte cIndex;
        public string login_id;
        
        public C2M_ChangePatrolTeam()
        {
            ID = ProtocolID.C2M_ChangePatrolTeam;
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
			packer.Pack_uint32(NewHero);
			// The index sits between the hero number and the login string on the wire.
			packer.Pack_byte(cIndex);
			packer.Pack_string(login_id);
		}
        
        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            // unpack
            BinaryUnpacker Unpacker = new BinaryUnpacker( UnpackData );
			if ( unpackID )
            {
			    // The ID read here replaces the one the constructor set, and nothing checks that
			    // it matches this class.
			    ID = (ProtocolID)Unpacker.GetU32();
            }
			
			UnpackMembers( ref Unpacker );
			
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			NewHero = Unpacker.Get_uint32();
			cIndex = Unpacker.Get_byte();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            Str += NewHero.ToString("x")+",";
            // A cIndex of 10 prints as "a,".
            Str += cIndex.ToString("x")+",";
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
                int End = p.IndexOf( "}," );
                if ( End >= 0 )
                    p = p.Substring( End + 2 );
            }
            
			// Parsing stops at the first failure and returns false. Fields parsed before it keep
			// their new values; later ones keep their old values.
			if ( !ProtocolBase.ParseUInt( ref p, ref NewHero ) )
				return false;
			if ( !ProtocolBase.ParseByte( ref p, ref cIndex ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
}
