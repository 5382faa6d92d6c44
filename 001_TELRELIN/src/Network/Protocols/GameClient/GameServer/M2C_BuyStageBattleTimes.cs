/*
 * Converts a message whose only own content is one nested stage record to and from a binary buffer
 * and comma-separated text. Pack and unpack may handle a leading 32-bit ID and pass the field work
 * to the member methods, which let the base class go first. In the text form both the base output
 * and the record are wrapped in braces.
 */
using TELRELIN.Network.Protocols;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 购买副本
    /// </summary>
	public class M2C_BuyStageBattleTimes
        : ProtocolBase
    {
        public DB_STAGE_DATA StageData;
        
        public M2C_BuyStageBattleTimes()
        {
            ID = ProtocolID.M2C_BuyStageBattleTimes;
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
			packer.PackProtocolBase ((ProtocolBase)StageData, false);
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
			
			// Holds the position after the nested record, the last thing read.
			UnpackedIndex = Unpacker.Index;
		}
		
		
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
            base.UnpackMembers( ref Unpacker );
			StageData = Unpacker.GetProtocolBase<DB_STAGE_DATA> (false);
		}
        
        public override string DefaultToString()
		{
            string Str = base.DefaultToString();
            if ( Str != string.Empty )
                Str = "{"+Str+"},";
            // StageData must be set, or the ToString call throws NullReferenceException. A record
            // printing as "a,b," ends up as "{a,b,},".
            Str += "{" + StageData.ToString() + "},";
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
            
			// StageData is an out argument, so it is assigned even when this call returns false.
			if ( !ProtocolBase.ParseProtocol<DB_STAGE_DATA>( ref p, out StageData ) )
				return false;
            return true;
        }
	}
}
