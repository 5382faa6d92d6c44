/*
 * Carries one login name as a protocol message, in binary and text forms that mirror each other.
 * Binary: an optional 32-bit ID, the base members, then the string. Text: an optional braced base
 * part, then the string and a comma, which DefaultParse reads back.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_RequestActMapData : ProtocolBase
	{
	    public string login_id;
	
	    public C2M_RequestActMapData()
	    {
	        ID = ProtocolID.C2M_RequestActMapData;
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
	        packer.Pack_string(login_id);
	    }
	
	    public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
	    {
	        BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
	        if (unpackID)
	        {
	            ID = (ProtocolID)unpacker.GetU32();
	        }
	        UnpackMembers(ref unpacker);
	        // UnpackedIndex is the reader's position after login_id, counted within UnpackData and
	        // including the ID when unpackID is true.
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        login_id = Unpacker.Get_string();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        result += login_id + ",";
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
	            // Skips past the first "}," after the base text. If none is found, p stays as the
	            // base parse left it.
	            int index = p.IndexOf("},");
	            if (index >= 0)
	                p = p.Substring(index + 2);
	        }
	        if (!ParseString(ref p, ref login_id))
	            return false;
	        return true;
	    }
	}
}
