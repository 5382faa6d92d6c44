/*
 * Defines one request and two replies. The request holds a hero number, a signed 64-bit rune id, a
 * one-byte index and a login string; each reply holds one nested hero record. Every class uses the
 * same scheme: DefaultPack and DefaultUnpack may handle a leading 32-bit ID and call PackMembers
 * or UnpackMembers. Those call the base class first and then handle their own fields in a fixed
 * order, which DefaultToString and DefaultParse mirror in comma-separated text. The two replies
 * have the same layout and differ only in the ID their constructors set, so they can be told apart
 * only when that ID is packed.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 改变符文
    /// </summary>
	public class C2M_ChangeRune
        : ProtocolBase
    {
        public uint uHeroID;
        /// <summary>
        /// Signed, so DefaultToString prints negative values as two's-complement hex: -1 becomes
        /// "ffffffffffffffff".
        /// </summary>
        public long lRuneUID;
        public byte cIndex;
        public string login_id;
        
        public C2M_ChangeRune()
        {
            ID = ProtocolID.C2M_ChangeRune;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			// Skipping the ID here means the reader must also skip it, or every later field
			// shifts.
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
			packer.Pack_uint32(uHeroID);
			packer.Pack_int64(lRuneUID);
			packer.Pack_byte(cIndex);
			// The login string is last; a reader that stops early still gets the numeric fields.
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
			
			// Records the unpacker's position after the last field, here the login string.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			uHeroID = Unpacker.Get_uint32();
			lRuneUID = Unpacker.Get_int64();
			cIndex = Unpacker.Get_byte();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // With empty base text, uHeroID 5, lRuneUID 255, cIndex 1 and login_id "r" give
            // "5,ff,1,r,".
            Str += uHeroID.ToString("x")+",";
            Str += lRuneUID.ToString("x")+",";
            Str += cIndex.ToString("x")+",";
            Str += login_id+",";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            if ( p == string.Empty )
                return true; 
            // A leading brace marks base-class text, which the base parses before this class reads
            // its own fields.
            if ( p[0] == '{' )
            {
                p = p.Substring( 1 );
                if ( !base.DefaultParse( ref p ) )
                    return false;
                int End = p.IndexOf( "}," );
                if ( End >= 0 )
                    p = p.Substring( End + 2 );
            }
            
			if ( !ProtocolBase.ParseUInt( ref p, ref uHeroID ) )
				return false;
			if ( !ProtocolBase.ParseLong( ref p, ref lRuneUID ) )
				return false;
			// Parsing stops at the first failure. uHeroID and lRuneUID keep their parsed values
			// even if this step fails.
			if ( !ProtocolBase.ParseByte( ref p, ref cIndex ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 返回改变装备的结果
    /// </summary>
	public class M2C_ChangeEquip
        : ProtocolBase
    {
        /// <summary>
        /// Besides the base fields, this nested record is the whole payload.
        /// </summary>
        public DB_HERO_DATA HeroData;
        
        public M2C_ChangeEquip()
        {
            ID = ProtocolID.M2C_ChangeEquip;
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
			// The same false flag is passed here and to GetProtocolBase in UnpackMembers; the two
			// calls must agree, or the reader misreads the record.
			packer.PackProtocolBase ((ProtocolBase)HeroData, false);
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
			// Replaces the reference HeroData held before.
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA> (false);
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // HeroData must be set before this call, since a null value throws
            // NullReferenceException. The record's text is wrapped as "{...},".
            Str += "{" + HeroData.ToString() + "},";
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
            
			// HeroData is an out argument, so this call assigns it even when it returns false.
			if ( !ProtocolBase.ParseProtocol<DB_HERO_DATA>( ref p, out HeroData ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 返回改变符文结果
    /// </summary>
	public class M2C_ChangeRune
        : ProtocolBase
    {
        public DB_HERO_DATA HeroData;
        
        public M2C_ChangeRune()
        {
            // Same layout as M2C_ChangeEquip; this ID is all that separates the two.
            ID = ProtocolID.M2C_ChangeRune;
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
			// Pack and unpack of the nested record use the same false flag, as in M2C_ChangeEquip.
			packer.PackProtocolBase ((ProtocolBase)HeroData, false);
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
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA> (false);
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            Str += "{" + HeroData.ToString() + "},";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            // Empty text returns true without touching HeroData, so an earlier value survives.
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
            
			if ( !ProtocolBase.ParseProtocol<DB_HERO_DATA>( ref p, out HeroData ) )
				return false;
            return true;
        }
	}
}
