/*
 * Holds a 64-bit time value, a 64-bit login number and an endpoint identifier. All four methods
 * visit them after the base members in the order lGodFoodTime, login_id, EndPointID, so the binary
 * and text round trips line up field for field. Here login_id is a signed 64-bit number, unlike
 * the string login_id in C2M_GodFood, so its text form is hex.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_GodFood : ProtocolBase
	{
	    public long lGodFoodTime;
	    public long login_id;
	    public ulong EndPointID;
	
	    public M2A_GodFood()
	    {
	        ID = ProtocolID.M2A_GodFood;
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
	        packer.Pack_int64(lGodFoodTime);
	        // login_id is written as a signed 64-bit value, so the reader must use Get_int64, not
	        // a string read.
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
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        lGodFoodTime = Unpacker.Get_int64();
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
	        // A time of 4096 prints as "1000,". All three values share the hex-plus-comma format
	        // that DefaultParse consumes in order.
	        result += lGodFoodTime.ToString("x") + ",";
	        result += login_id.ToString("x") + ",";
	        result += EndPointID.ToString("x") + ",";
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
	        if (!ParseLong(ref p, ref lGodFoodTime))
	            return false;
	        if (!ParseLong(ref p, ref login_id))
	            return false;
	        if (!ParseULong(ref p, ref EndPointID))
	            return false;
	        return true;
	    }
	}
}
