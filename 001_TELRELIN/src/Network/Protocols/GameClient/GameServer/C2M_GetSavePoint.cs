/*
 * Carries a one-byte position code and a login string after the base members. In binary, after any
 * ID, come the base members, then one byte, then the string. In text, the byte is given in hex and
 * followed by the string, each ending in a comma, and parsing reads them back in that order.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_GetSavePoint : ProtocolBase
	{
	    public byte cPosition;
	    public string login_id;
	
	    /// <summary>
	    /// Byte values 0 to 2, the same type as cPosition; nothing in this class checks cPosition
	    /// against them.
	    /// </summary>
	    public const byte cGold = 2;
	    public const byte cSilver = 1;
	    public const byte cBronze = 0;
	
	    public C2M_GetSavePoint()
	    {
	        ID = ProtocolID.C2M_GetSavePoint;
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
	        packer.Pack_byte(cPosition);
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
	        cPosition = Unpacker.Get_byte();
	        login_id = Unpacker.Get_string();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        result += cPosition.ToString("x") + ",";
	        // login_id is appended as it is; a null value adds nothing before the comma.
	        result += login_id + ",";
	        return result;
	    }
	
	    public override bool DefaultParse(ref string p)
	    {
	        // An empty string counts as success and leaves every field as it was.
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
	        if (!ParseByte(ref p, ref cPosition))
	            return false;
	        if (!ParseString(ref p, ref login_id))
	            return false;
	        return true;
	    }
	}
}
