/*
 * Three message classes convert friend hero data to and from a binary buffer and comma-separated
 * text. The first holds a signed 64-bit login number, an array of friend id strings and an
 * endpoint number. The second and third hold an array of nested friend records and an array of id
 * strings; only the second also keeps the endpoint number. All three let the base class go first
 * and then handle their own fields in one fixed order. That order is shared by binary packing,
 * unpacking, text output and parsing.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 请求好友英雄头像信息
    /// </summary>
	public class M2A_LoadFriendHeroData
        : ProtocolBase
    {
        /// <summary>
        /// Here login_id is a signed 64-bit number, not a string as in the C2M messages, so it is
        /// packed with Pack_int64 and printed in hex.
        /// </summary>
        public long login_id;
        public string[] FriendIds;
        public ulong EndPointID;
        
        public M2A_LoadFriendHeroData()
        {
            ID = ProtocolID.M2A_LoadFriendHeroData;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			if ( packID )
			{
				// When packID is true the 32-bit ID comes first, ahead of the base fields.
				packer.PackU32( (uint)ID );             
			}
			
			PackMembers( ref packer );
            
            Data = packer.GetBuffer();
		}
        
        public override void PackMembers( ref BinaryPacker packer )
		{
            base.PackMembers( ref packer );
			packer.Pack_int64(login_id);
			// The string array sits between login_id and EndPointID. UnpackMembers reads it back
			// with GetArray_string at the same position.
			packer.PackArray(FriendIds);
			packer.Pack_uint64(EndPointID);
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
			
			// Holds the position after EndPointID, the last field read.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			login_id = Unpacker.Get_int64();
			FriendIds = Unpacker.GetArray_string();
			EndPointID = Unpacker.Get_uint64();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // A login_id of 4096 prints as "1000,"; negative values print as two's-complement hex.
            Str += login_id.ToString("x")+",";
            Str += ArrayToString((string[])FriendIds)+",";
            Str += EndPointID.ToString("x")+",";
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
            
			if ( !ProtocolBase.ParseLong( ref p, ref login_id ) )
				return false;
			// FriendIds is an out argument, so it is reassigned even when this call returns false.
			if ( !ProtocolBase.ParseArray( ref p, out FriendIds ) )
				return false;
			if ( !ProtocolBase.ParseULong( ref p, ref EndPointID ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 请求好友英雄头像信息
    /// </summary>
	public class A2M_LoadFriendHeroData
        : ProtocolBase
    {
        public FriendHeroData[] FriendHeroDatas;
        public string[] InviteBattleIDs;
        /// <summary>
        /// Last field here and in M2A_LoadFriendHeroData; M2C_LoadFriendHeroData has no such field.
        /// </summary>
        public ulong EndPointID;
        
        public A2M_LoadFriendHeroData()
        {
            ID = ProtocolID.A2M_LoadFriendHeroData;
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
			// The cast uses array covariance to view the FriendHeroData[] as ProtocolBase[]
			// without copying, so PackArray can take it.
			packer.PackArray ((ProtocolBase[])FriendHeroDatas);
			packer.PackArray(InviteBattleIDs);
			packer.Pack_uint64(EndPointID);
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
// Returns a FriendHeroData[] directly, matching the ProtocolBase[] view used when packing.
FriendHeroDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
			InviteBattleIDs = Unpacker.GetArray_string();
			EndPointID = Unpacker.Get_uint64();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // Each array is formatted by ArrayToString and followed by a comma, so field order in
            // the text matches the binary order.
            Str += ArrayToString((ProtocolBase[])FriendHeroDatas)+",";
            Str += ArrayToString((string[])InviteBattleIDs)+",";
            Str += EndPointID.ToString("x")+",";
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
            
			// The type argument makes ParseArray build FriendHeroData records, and the out
			// argument means FriendHeroDatas is reassigned even on failure.
			if ( !ProtocolBase.ParseArray<FriendHeroData>( ref p, out FriendHeroDatas ) )
				return false;
			if ( !ProtocolBase.ParseArray( ref p, out InviteBattleIDs ) )
				return false;
			if ( !ProtocolBase.ParseULong( ref p, ref EndPointID ) )
				return false;
            return true;
        }
	}
    
    /// <summary>
    /// 请求好友英雄头像信息
    /// </summary>
	public class M2C_LoadFriendHeroData
        : ProtocolBase
    {
        /// <summary>
        /// Without EndPointID, the binary form of this class ends after the id string array.
        /// </summary>
        public FriendHeroData[] FriendHeroDatas;
        public string[] InviteBattleIDs;
        
        public M2C_LoadFriendHeroData()
        {
            ID = ProtocolID.M2C_LoadFriendHeroData;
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
			// Same array packing as in A2M_LoadFriendHeroData, minus the trailing endpoint number.
			packer.PackArray ((ProtocolBase[])FriendHeroDatas);
			packer.PackArray(InviteBattleIDs);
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
			
			// Holds the position after InviteBattleIDs, the last field read.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
FriendHeroDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
			InviteBattleIDs = Unpacker.GetArray_string();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            Str += ArrayToString((ProtocolBase[])FriendHeroDatas)+",";
            Str += ArrayToString((string[])InviteBattleIDs)+",";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            // Empty text returns true and leaves both arrays unchanged.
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
            
			if ( !ProtocolBase.ParseArray<FriendHeroData>( ref p, out FriendHeroDatas ) )
				return false;
			if ( !ProtocolBase.ParseArray( ref p, out InviteBattleIDs ) )
				return false;
            return true;
        }
	}
}
