/*
 * Carries one save-point record as the whole message body after the base members. The record is
 * packed and unpacked without its own protocol ID. Its text form is the record's ToString wrapped
 * in braces, which DefaultParse reads back through ParseProtocol.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_LoadSavePoint : ProtocolBase
	{
	    public DB_SAVEPOINT_DATA SavePointData;
	
	    public M2C_LoadSavePoint()
	    {
	        ID = ProtocolID.M2C_LoadSavePoint;
	    }
	
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID)
	        {
	            packer.PackU32((uint)ID);
	        }
	        PackMembers(ref packer);
	        Data = packer.GetBuffer();
	    }
	
	    public override void PackMembers(ref BinaryPacker packer)
	    {
	        base.PackMembers(ref packer);
	        // Passing false leaves out the nested ID. UnpackMembers reads with the same flag, so
	        // the two must change together.
	        packer.PackProtocolBase(SavePointData, false);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID)
	        {
	            ID = (ProtocolID)unpacker.GetU32();
	        }
	        UnpackMembers(ref unpacker);
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        SavePointData = Unpacker.GetProtocolBase<DB_SAVEPOINT_DATA>(false);
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        // SavePointData must be non-null here, since ToString is called on it directly.
	        result += "{" + SavePointData.ToString() + "},";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
	        // Empty text succeeds and leaves SavePointData unchanged.
	        if (p == string.Empty) return true;
	        if (p[0] == '{')
	        {
	            p = p.Substring(1);
	            if (!base.DefaultParse(ref p))
	                return false;
	            int index = p.IndexOf("},");
	            if (index >= 0)
	                p = p.Substring(index + 2);
	        }
	        if (!ParseProtocol<DB_SAVEPOINT_DATA>(ref p, out SavePointData))
	            return false;
	        return true;
	    }
	}
}
