/*
 * Carries two single-byte values, cSubset and cServer, after the base members. Each value is one
 * byte in the binary form and a hex number with a trailing comma in the text form. The order is
 * cSubset then cServer in every method, so DefaultParse assigns them correctly only if the text
 * keeps that order.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_RequestActMapData : ProtocolBase
	{
	    public byte cSubset;
	    public byte cServer;
	
	    public M2A_RequestActMapData()
	    {
	        ID = ProtocolID.M2A_RequestActMapData;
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
	        // Both fields have the same type, so swapping these two writes would swap the fields
	        // on the reading side with no error.
	        packer.Pack_byte(cSubset);
	        packer.Pack_byte(cServer);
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
	        cSubset = Unpacker.Get_byte();
	        cServer = Unpacker.Get_byte();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        // A cSubset of 10 and a cServer of 3 print as "a,3,".
	        result += cSubset.ToString("x") + ",";
	        result += cServer.ToString("x") + ",";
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
	        // If cSubset fails to parse, cServer is not attempted and false is returned.
	        if (!ParseByte(ref p, ref cSubset))
	            return false;
	        if (!ParseByte(ref p, ref cServer))
	            return false;
	        return true;
	    }
	}
}
