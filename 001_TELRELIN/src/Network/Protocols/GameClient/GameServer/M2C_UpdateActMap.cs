/*
 * Carries an array of act-map records as the only field after the base members. Binary form: an
 * optional 32-bit ID, the base members, then the array. Text form: an optional braced base part,
 * then the array's text from ArrayToString and a trailing comma, parsed back with ParseArray.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_UpdateActMap : ProtocolBase
	{
	    public DB_ACTMAP_DATA[] ActMapData;
	
	    public M2C_UpdateActMap()
	    {
	        ID = ProtocolID.M2C_UpdateActMap;
	    }
	
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID)
	        {
	            packer.PackU32((uint)ID);
	        }
	        PackMembers(ref packer);
	        // With packID true, the buffer starts with the ID, so DefaultUnpack must then be
	        // called with unpackID true to read it off first.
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
	        // ArrayToString's output gets its comma separately, so it matches the trailing comma
	        // the other messages put after each field.
	        result += ArrayToString(ActMapData);
	        result += ",";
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
	        if (!ParseArray<DB_ACTMAP_DATA>(ref p, out ActMapData))
	            return false;
	        return true;
	    }
	}
}
