/*
 * Defines two requests with the same layout, a signed 64-bit equipment id followed by a login
 * string, and one reply holding a nested item record. The two requests differ only in the ID their
 * constructors set, so with packID false their buffers are byte-for-byte alike. All three classes
 * let the base class go first and then handle their own fields in one fixed order. That order is
 * kept the same across binary pack, unpack, text output and parsing.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 装备开孔
    /// </summary>
	public class C2M_Mold
        : ProtocolBase
    {
        /// <summary>
        /// Signed 64-bit, so a negative id prints as two's-complement hex in DefaultToString.
        /// </summary>
        public long lEquipUID;
        public string login_id;
        
        public C2M_Mold()
        {
            ID = ProtocolID.C2M_Mold;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			// Only this ID distinguishes the buffer from a C2M_Strengthening buffer.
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
			packer.Pack_int64(lEquipUID);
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
			
			// Holds the position after the login string.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			lEquipUID = Unpacker.Get_int64();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // With empty base text, lEquipUID 4096 and login_id "k" give "1000,k,".
            Str += lEquipUID.ToString("x")+",";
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
            
			// Parsing stops at the first failure and returns false; lEquipUID keeps its parsed
			// value if only the login fails.
			if ( !ProtocolBase.ParseLong( ref p, ref lEquipUID ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 强化装备
    /// </summary>
	public class C2M_Strengthening
        : ProtocolBase
    {
        /// <summary>
        /// Same fields and order as C2M_Mold; the constructor's ID is the only difference.
        /// </summary>
        public long lEquipUID;
        public string login_id;
        
        public C2M_Strengthening()
        {
            ID = ProtocolID.C2M_Strengthening;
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
			packer.Pack_int64(lEquipUID);
			// The login string is written after the id; UnpackMembers reads them in the same
			// order.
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
			lEquipUID = Unpacker.Get_int64();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            Str += lEquipUID.ToString("x")+",";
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
                // Skips to just past the first "}," after the base parse; if there is none, p
                // stays where the base parse left it.
                if ( End >= 0 )
                    p = p.Substring( End + 2 );
            }
            
			if ( !ProtocolBase.ParseLong( ref p, ref lEquipUID ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 返回熔炉结果
    /// </summary>
	public class M2C_Mold
        : ProtocolBase
    {
        /// <summary>
        /// Besides the base fields, the nested item record is the whole payload.
        /// </summary>
        public DB_ITEM_DATA EquipData;
        
        public M2C_Mold()
        {
            ID = ProtocolID.M2C_Mold;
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
			// The same false flag is passed to GetProtocolBase in UnpackMembers; the two calls
			// must stay in agreement.
			packer.PackProtocolBase ((ProtocolBase)EquipData, false);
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
			// Replaces the reference EquipData held before.
			EquipData = Unpacker.GetProtocolBase<DB_ITEM_DATA> (false);
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // EquipData must be set, or the ToString call throws NullReferenceException.
            Str += "{" + EquipData.ToString() + "},";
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
            
			// EquipData is an out argument, so it is assigned even when this call returns false.
			if ( !ProtocolBase.ParseProtocol<DB_ITEM_DATA>( ref p, out EquipData ) )
				return false;
            return true;
        }
	}
}
