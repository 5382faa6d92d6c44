/*
 * Carries an endpoint identifier together with one save-point record, and converts it to and from
 * a binary buffer and a comma-separated text form. DefaultPack and DefaultUnpack wrap PackMembers
 * and UnpackMembers. Those write and read the base fields first, then EndPointID, then
 * SavePointData, always in that order. DefaultToString and DefaultParse follow the same order in
 * text.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class A2M_LoadSavePoint : ProtocolBase
	{
	    public ulong EndPointID;
	    public DB_SAVEPOINT_DATA SavePointData;
	
	    public A2M_LoadSavePoint()
	    {
	        ID = ProtocolID.A2M_LoadSavePoint;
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
	        packer.Pack_uint64(EndPointID);
	        // The nested record is written without its own protocol ID (false), so UnpackMembers
	        // must read it back with the same flag.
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
	        // Stores the unpacker's position after the last member, which is where this message
	        // ends in UnpackData.
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        EndPointID = Unpacker.Get_uint64();
	        SavePointData = Unpacker.GetProtocolBase<DB_SAVEPOINT_DATA>(false);
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        // Hex with no prefix: an EndPointID of 255 becomes "ff,".
	        result += EndPointID.ToString("x") + ",";
	        // ToString is called on SavePointData directly, so the record must be non-null here.
	        result += "{" + SavePointData.ToString() + "},";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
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
	        if (!ParseULong(ref p, ref EndPointID))
	            return false;
	        if (!ParseProtocol<DB_SAVEPOINT_DATA>(ref p, out SavePointData))
	            return false;
	        return true;
	    }
	}
}
