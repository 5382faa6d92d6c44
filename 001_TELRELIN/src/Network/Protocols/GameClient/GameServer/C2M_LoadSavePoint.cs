/*
 * Carries one login name after the base members. DefaultPack and DefaultUnpack optionally write or
 * read a 32-bit ID and hand the field to PackMembers and UnpackMembers. DefaultToString and
 * DefaultParse give the matching text form, "login_id,", optionally preceded by "{base},".
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_LoadSavePoint : ProtocolBase
	{
	    public string login_id;
	
	    public C2M_LoadSavePoint()
	    {
	        ID = ProtocolID.C2M_LoadSavePoint;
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
	            // Base text is wrapped so that DefaultParse can tell it apart: with a base string
	            // of "a", the output is "{a}," followed by the login name and a comma.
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
