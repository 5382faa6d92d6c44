/*
 * Holds a single status byte and converts it to and from a binary buffer and comma-separated text,
 * after the base class has handled its own part. An optional leading 32-bit ID is written or read
 * when the pack or unpack flag asks for it.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 返回创建免费牌子的结果
    /// </summary>
	public class M2C_CreateReloadNumber
        : ProtocolBase
    {
        /// <summary>
        /// One byte, so values range from 0 to 255; nothing in this class gives them meaning.
        /// </summary>
        public byte Reply_State;
        
        public M2C_CreateReloadNumber()
        {
            ID = ProtocolID.M2C_CreateReloadNumber;
		}

        public override void DefaultPack( bool packID )
		{
            // pack
			BinaryPacker packer = new BinaryPacker();
			// When packID is false only the base fields and this byte are written.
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
			packer.Pack_byte(Reply_State);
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
			
			// Holds the position just past the status byte.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			Reply_State = Unpacker.Get_byte();
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // A state of 1 prints as "1,", and 255 as "ff,".
            Str += Reply_State.ToString("x")+",";
			return Str;
		}
        
        public override bool DefaultParse( ref string p )
        {
            // Empty text returns true and leaves Reply_State unchanged.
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
            
			// A parse failure returns false; no other field of this class is involved.
			if ( !ProtocolBase.ParseByte( ref p, ref Reply_State ) )
				return false;
            return true;
        }
	}
}
