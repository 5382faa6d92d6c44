/*
 * Converts one message holding a hero number, a signed 64-bit equipment id and a login string to
 * and from two forms: a binary buffer and comma-separated text. DefaultPack and DefaultUnpack
 * create a packer or unpacker and may handle a leading 32-bit message ID. They pass the field work
 * to PackMembers and UnpackMembers, which let the base class go first and must write and read
 * fields in the same order. DefaultToString and DefaultParse do the same for text.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 改变装备
    /// </summary>
	public class C2M_ChangeEquip
        : ProtocolBase
    {
        public uint uHeroID;
        public long lEquipUID;
        public string login_id;
        
        public C2M_ChangeEquip()
        {
            ID = ProtocolID.C2M_ChangeEquip;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			// With packID false the buffer starts directly with the base fields, so the reader
			// must call DefaultUnpack with unpackID false too, or it takes the first field as the
			// ID.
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
			// Field order here is the wire layout and must match UnpackMembers exactly.
			packer.Pack_uint32(uHeroID);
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
			
			// Set only after every field has been read, so it holds the position past the login
			// string, not past the ID.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			uHeroID = Unpacker.Get_uint32();
			lEquipUID = Unpacker.Get_int64();
			login_id = Unpacker.Get_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // Numbers are written in lowercase hex. For example, uHeroID 31, lEquipUID 4096 and
            // login_id "abc" with empty base text give "1f,1000,abc,".
            Str += uHeroID.ToString("x")+",";
            Str += lEquipUID.ToString("x")+",";
            Str += login_id+",";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            // Empty text counts as success and leaves every field at its current value.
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
            
			if ( !ProtocolBase.ParseUInt( ref p, ref uHeroID ) )
				return false;
			if ( !ProtocolBase.ParseLong( ref p, ref lEquipUID ) )
				return false;
			if ( !ProtocolBase.ParseString( ref p, ref login_id ) )
				return false;
            return true;
        }
	}
}
