/*
 * Converts a message holding two nested hero records to and from a binary buffer and
 * comma-separated text. Order carries the meaning: the first record written is read back into
 * OldHero, the second into NewHero. DefaultPack and DefaultUnpack may handle a leading 32-bit ID
 * and pass the work to the member methods, which let the base class go first. The text methods
 * keep the same order.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 设置头像
    /// </summary>
	public class M2C_SetHeadHero
        : ProtocolBase
    {
        public DB_HERO_DATA OldHero;
        public DB_HERO_DATA NewHero;
        
        public M2C_SetHeadHero()
        {
            ID = ProtocolID.M2C_SetHeadHero;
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
			packer.PackProtocolBase ((ProtocolBase)OldHero, false);
// NewHero follows OldHero. Swapping the order here but not in UnpackMembers would load each record
// into the other field.
packer.PackProtocolBase ((ProtocolBase)NewHero, false);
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
			
			// Holds the position after the second record.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			OldHero = Unpacker.GetProtocolBase<DB_HERO_DATA> (false);
NewHero = Unpacker.GetProtocolBase<DB_HERO_DATA> (false);
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // Both records must be set, since a null one throws NullReferenceException. Each is
            // written as "{...},".
            Str += "{" + OldHero.ToString() + "},";
            Str += "{" + NewHero.ToString() + "},";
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
            
			// If this fails the method returns false before NewHero is parsed, leaving NewHero at
			// its old value. OldHero is an out argument and is reassigned either way.
			if ( !ProtocolBase.ParseProtocol<DB_HERO_DATA>( ref p, out OldHero ) )
				return false;
			if ( !ProtocolBase.ParseProtocol<DB_HERO_DATA>( ref p, out NewHero ) )
				return false;
            return true;
        }
	}
}
