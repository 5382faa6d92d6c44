/*
 * Pairs a 64-bit login number with an endpoint identifier as a protocol message. After the
 * optional 32-bit ID, the binary layout is the base members, login_id, then EndPointID. The text
 * layout is an optional braced base part, then each value in hex followed by a comma. Unpacking
 * and parsing read in exactly that order.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_LoadSavePoint : ProtocolBase
	{
	    public long login_id;
	    public ulong EndPointID;
	
	    public M2A_LoadSavePoint()
	    {
	        ID = ProtocolID.M2A_LoadSavePoint;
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
	        packer.Pack_int64(login_id);
	        packer.Pack_uint64(EndPointID);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID)
	        {
	            ID = (ProtocolID)unpacker.GetU32();
	        }
	        UnpackMembers(ref unpacker);
	        // Stores the reader's position after EndPointID.
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        login_id = Unpacker.Get_int64();
	        EndPointID = Unpacker.Get_uint64();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        // A negative login_id prints as 16 hex digits; for example, -2 gives
	        // "fffffffffffffffe,".
	        result += login_id.ToString("x") + ",";
	        result += EndPointID.ToString("x") + ",";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
	        // Empty input returns true without touching either field.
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
	        if (!ParseLong(ref p, ref login_id))
	            return false;
	        if (!ParseULong(ref p, ref EndPointID))
	            return false;
	        return true;
	    }
	}
}
