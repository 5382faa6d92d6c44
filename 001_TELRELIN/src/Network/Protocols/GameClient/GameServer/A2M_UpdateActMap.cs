/*
 * Wraps a single array of act-map records as a protocol message that round-trips through binary
 * and text. Packing writes the optional 32-bit ID, then the base members, then the array.
 * Unpacking reads in the same order and records where it stopped. The text form wraps any base
 * text in braces before the array.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class A2M_UpdateActMap : ProtocolBase
	{
	    public DB_ACTMAP_DATA[] ActMapData;
	
	    public A2M_UpdateActMap()
	    {
	        ID = ProtocolID.A2M_UpdateActMap;
	    }
	
	    public override void DefaultPack(bool packID)
	    {
	        BinaryPacker packer = new BinaryPacker();
	        if (packID)
	        {
	            packer.PackU32((uint)ID);
	        }
	        PackMembers(ref packer);
	        // Data holds the finished buffer. With packID false it starts directly at the base
	        // members, so the reader must pass unpackID false as well.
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
	        if (p == string.Empty) return true;
	        // A leading brace marks base-class text. After the base parses, everything up to and
	        // including the first "}," is skipped before the array is read.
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
