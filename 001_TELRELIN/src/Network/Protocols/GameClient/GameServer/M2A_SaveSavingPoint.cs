/*
 * Carries a 64-bit login number and one save-point record. After the base members, the binary form
 * holds login_id, then the nested record packed without its own ID. The text form holds login_id
 * in hex, then the record's ToString in braces, and DefaultParse reads both back in that order.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_SaveSavingPoint : ProtocolBase
	{
	    public long login_id;
	    public DB_SAVEPOINT_DATA SavePointData;
	
	    public M2A_SaveSavingPoint()
	    {
	        ID = ProtocolID.M2A_SaveSavingPoint;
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
	        // The false flag leaves out the nested record's ID, matching GetProtocolBase(false) in
	        // UnpackMembers. Changing one side without the other throws every later read out of
	        // step.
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
	        UnpackedIndex = unpacker.Index;
	    }
	
	    public override void UnpackMembers(ref BinaryUnpacker Unpacker)
	    {
	        base.UnpackMembers(ref Unpacker);
	        login_id = Unpacker.Get_int64();
	        SavePointData = Unpacker.GetProtocolBase<DB_SAVEPOINT_DATA>(false);
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        result += login_id.ToString("x") + ",";
	        // SavePointData must be set here; calling ToString on null throws.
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
	        // login_id must come before the record in p, as DefaultToString writes it.
	        if (!ParseLong(ref p, ref login_id))
	            return false;
	        if (!ParseProtocol<DB_SAVEPOINT_DATA>(ref p, out SavePointData))
	            return false;
	        return true;
	    }
	}
}
