/*
 * Carries four signed 32-bit amounts and a login name as one message. Packing, unpacking, text
 * output and parsing all visit the fields in the same order after the base members: nGold,
 * nFriendPoint, nStarPoint, nAP, login_id. Changing the order in one method and not in the others
 * breaks the round trip. DefaultPack stores the result in Data, and DefaultUnpack records the
 * reader's final position in UnpackedIndex.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_GodFood : ProtocolBase
	{
	    public int nGold;
	    public int nFriendPoint;
	    public int nStarPoint;
	    public int nAP;
	    public string login_id;
	
	    public C2M_GodFood()
	    {
	        ID = ProtocolID.C2M_GodFood;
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
	        packer.Pack_int32(nGold);
	        packer.Pack_int32(nFriendPoint);
	        packer.Pack_int32(nStarPoint);
	        packer.Pack_int32(nAP);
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
	        nGold = Unpacker.Get_int32();
	        nFriendPoint = Unpacker.Get_int32();
	        nStarPoint = Unpacker.Get_int32();
	        nAP = Unpacker.Get_int32();
	        login_id = Unpacker.Get_string();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        // Negative amounts print as two's complement hex: an nGold of -1 gives "ffffffff,",
	        // and 300 gives "12c,".
	        result += nGold.ToString("x") + ",";
	        result += nFriendPoint.ToString("x") + ",";
	        result += nStarPoint.ToString("x") + ",";
	        result += nAP.ToString("x") + ",";
	        result += login_id + ",";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
	        if (p == string.Empty) return true;
	        // Base parsing starts only on a leading brace; without one, the text must start
	        // straight at nGold.
	        if (p[0] == '{')
	        {
	            p = p.Substring(1);
	            if (!base.DefaultParse(ref p))
	                return false;
	            int index = p.IndexOf("},");
	            if (index >= 0)
	                p = p.Substring(index + 2);
	        }
	        // Each parse consumes one field from p. A failure returns false at once, so the fields
	        // already parsed stay updated and the rest stay unchanged.
	        if (!ParseInt(ref p, ref nGold))
	            return false;
	        if (!ParseInt(ref p, ref nFriendPoint))
	            return false;
	        if (!ParseInt(ref p, ref nStarPoint))
	            return false;
	        if (!ParseInt(ref p, ref nAP))
	            return false;
	        if (!ParseString(ref p, ref login_id))
	            return false;
	        return true;
	    }
	}
}
