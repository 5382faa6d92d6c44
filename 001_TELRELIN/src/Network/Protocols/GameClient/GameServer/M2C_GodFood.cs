/*
 * Carries four 32-bit amounts, an int array, a byte array, a 64-bit time value and an array of
 * item records as one message. Every method handles them after the base members in the same order:
 * nGold, nFriendPoint, nStarPoint, nAP, GetList, TypeList, lGodFoodTime, GetItemList. Packing
 * stores the buffer in Data, and unpacking reads the same sequence and records its end in
 * UnpackedIndex. The text form mirrors the binary order, with a comma after each value, so
 * DefaultParse can consume them one by one.
 */
using TELRELIN.Network.Protocols;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_GodFood : ProtocolBase
	{
	    public int nGold;
	    public int nFriendPoint;
	    public int nStarPoint;
	    public int nAP;
	    public int[] GetList;
	    public byte[] TypeList;
	    public long lGodFoodTime;
	    public DB_ITEM_DATA[] GetItemList;
	
	    /// <summary>
	    /// Byte constants, the same type as TypeList's elements: AP is 0 and GOLD is 1.
	    /// </summary>
	    public const byte AP = 0;
	    public const byte GOLD = 1;
	
	    public M2C_GodFood()
	    {
	        ID = ProtocolID.M2C_GodFood;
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
	        // The arrays sit between the scalar fields, so a sequential reader must get through
	        // both before it reaches lGodFoodTime.
	        packer.PackArray(GetList);
	        packer.PackArray(TypeList);
	        packer.Pack_int64(lGodFoodTime);
	        packer.PackArray(GetItemList);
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
	        GetList = Unpacker.GetArray_int32();
	        TypeList = Unpacker.GetArray_byte();
	        lGodFoodTime = Unpacker.Get_int64();
	        // Item records are read with the generic ProtocolBase array reader, the counterpart of
	        // PackArray on the write side.
	        GetItemList = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
	    }
	
	    public override string DefaultToString()
	    {
	        string result = base.DefaultToString();
	        if (result != string.Empty)
	        {
	            result = "{" + result + "},";
	        }
	        result += nGold.ToString("x") + ",";
	        result += nFriendPoint.ToString("x") + ",";
	        result += nStarPoint.ToString("x") + ",";
	        result += nAP.ToString("x") + ",";
	        result += ArrayToString(GetList) + ",";
	        result += ArrayToString(TypeList) + ",";
	        result += lGodFoodTime.ToString("x") + ",";
	        // The last array gets its comma on the next line, which gives it the same trailing
	        // comma as the other fields.
	        result += ArrayToString(GetItemList);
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
	        if (!ParseInt(ref p, ref nGold))
	            return false;
	        if (!ParseInt(ref p, ref nFriendPoint))
	            return false;
	        if (!ParseInt(ref p, ref nStarPoint))
	            return false;
	        if (!ParseInt(ref p, ref nAP))
	            return false;
	        // The int[] then byte[] arrays are parsed here. A failure returns before lGodFoodTime
	        // and GetItemList are touched.
	        if (!ParseArray(ref p, out GetList))
	            return false;
	        if (!ParseArray(ref p, out TypeList))
	            return false;
	        if (!ParseLong(ref p, ref lGodFoodTime))
	            return false;
	        if (!ParseArray<DB_ITEM_DATA>(ref p, out GetItemList))
	            return false;
	        return true;
	    }
	}
}
