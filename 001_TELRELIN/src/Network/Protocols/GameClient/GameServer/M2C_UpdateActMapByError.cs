/*
 * Holds one array of act-map records after the base members. It differs from M2C_UpdateActMap only
 * in the protocol ID its constructor sets; the binary and text layouts are otherwise identical.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_UpdateActMapByError : ProtocolBase
	{
	    public DB_ACTMAP_DATA[] ActMapData;
	
	    public M2C_UpdateActMapByError()
	    {
	        // Set once here. DefaultPack writes it only when packID is true, and DefaultUnpack
	        // overwrites it only when unpackID is true.
	        ID = ProtocolID.M2C_UpdateActMapByError;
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
	        packer.PackArray(ActMapData);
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
	        ActMapData = Unpacker.GetArray_ProtocolBase<DB_ACTMAP_DATA>();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        result += ArrayToString(ActMapData);
	        result += ",";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
	        // An empty string returns true at once and keeps the existing ActMapData.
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
	        // Without a leading brace, the whole of p must be the array text.
	        if (!ParseArray<DB_ACTMAP_DATA>(ref p, out ActMapData))
	            return false;
	        return true;
	    }
	}
}
