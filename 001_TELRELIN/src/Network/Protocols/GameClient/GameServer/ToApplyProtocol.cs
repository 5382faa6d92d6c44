
/*
 * Message classes that carry a change to one account value, each keyed by a 64-bit login_id and a
 * 64-bit EndPointID followed by the changed values (a count, an AP time, point spending, or
 * experience and level). Each constructor fixes the class's ProtocolID. A sender fills the fields
 * and calls DefaultPack, which writes an optional ID prefix and then calls PackMembers to write
 * base members and fields in a fixed order into Data. A receiver calls DefaultUnpack with the same
 * flag to read them back in the same order through UnpackMembers. DefaultToString and DefaultParse
 * give a comma-separated hex text form that is read back in that same field order.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	#region civil war
	/// <summary>
	/// 协议名:M2A_ChangeFriend
	/// 功能:通知账号数据改变(好友数量)
	/// </summary>
	public class M2A_ChangeFriend:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 数量
		/// </summary>
		public int nNum;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangeFriend()
		{
			// DefaultPack writes this tag when packID is true. DefaultUnpack with unpackID true
			// replaces it with whatever tag the bytes carry, and does not check that tag against
			// this class.
			ID = ProtocolID.M2A_ChangeFriend;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			// A new packer is made on every call, so each DefaultPack rebuilds Data from the
			// current field values instead of appending to an earlier result.
			BinaryPacker packer = new BinaryPacker();
			
			// The 32-bit ID prefix is optional. The receiving side must call DefaultUnpack with
			// the same flag. Otherwise the reader takes the ID bytes as field data, or the first
			// field bytes as the ID, and every later field shifts.
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			// Data holds only the bytes produced by this call. It does not follow later field
			// changes, so DefaultPack must run again after any edit.
			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			// Base-class members go first, then login_id, EndPointID and nNum. UnpackMembers,
			// DefaultToString and DefaultParse all use this same order. Adding or reordering a
			// field means changing all four methods together.
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			packer.Pack_int32(nNum);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			// UnpackedIndex keeps the reader's position after the last field, so the caller can
			// see how much of UnpackData this message consumed. Any bytes after that point are
			// left unread.
			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			// Reads in exactly the order PackMembers wrote: base members, then the signed 64-bit
			// login_id, the unsigned 64-bit EndPointID and the signed 32-bit nNum.
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			// Base text is wrapped as "{...}," only when it is non-empty. DefaultParse looks for
			// that opening brace as its first character.
			if (str != string.Empty) 
				str = "{" + str + "},";
			// Each value is written as lowercase hex with a trailing comma. With empty base text,
			// login_id 255, EndPointID 16 and nNum 10 give "ff,10,a,". A negative nNum such as -1
			// comes out as "ffffffff".
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			str += nNum.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			// Empty input counts as success and leaves every field at its current value, so
			// parsing "" into a reused object does not reset it.
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				// Drops the opening brace so the base class parses its own fields from the start
				// of the remaining text.
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				// Skips past the first "}," to reach this class's fields. If no "}," is found, the
				// text stays where the base parse stopped.
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			// Fields are read in the order DefaultToString wrote them. The first parse that fails
			// returns false at once, leaving earlier fields already overwritten and later ones
			// unchanged.
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			if (!ParseInt(ref p, ref nNum)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_ChangeGold
	/// 功能:通知账号数据改变(金币数量)
	/// </summary>
	public class M2A_ChangeGold:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 数量
		/// </summary>
		public int nNum;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangeGold()
		{
			// The byte layout is identical to M2A_ChangeFriend (login_id, EndPointID, nNum). Only
			// this tag tells the two apart, so a receiver that unpacks without reading the ID
			// cannot distinguish them.
			ID = ProtocolID.M2A_ChangeGold;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			// Delegates to PackMembers so the field order lives in one place for both this call
			// and any outer packer that embeds this message.
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			// nNum is packed as a signed 32-bit value, matching the Get_int32 that reads it back
			// in UnpackMembers.
			packer.Pack_int32(nNum);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			// Records the reader position after nNum, the last field of this layout.
			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			// For example, nNum 100 is written as "64," after the two identity fields.
			str += nNum.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			// login_id is parsed with ParseLong because it is a long, and EndPointID with
			// ParseULong because it is unsigned. The parser for each slot follows its field's
			// type.
			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			if (!ParseInt(ref p, ref nNum)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_ChangeAP
	/// 功能:通知账号数据改变(体力时间)
	/// </summary>
	public class M2A_ChangeAP:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 体力最大时间
		/// </summary>
		public long lFullApTime;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangeAP()
		{
			// The tag distinguishes this message from the others that share the leading login_id
			// and EndPointID.
			ID = ProtocolID.M2A_ChangeAP;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			// lFullApTime is a signed 64-bit value placed after the two identity fields.
			// Pack_int64 here and Get_int64 in UnpackMembers must stay paired.
			packer.Pack_int64(lFullApTime);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			// Reads lFullApTime last, in the same slot where PackMembers put it.
			lFullApTime = Unpacker.Get_int64();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			// lFullApTime prints as unpadded hex, so 3600 becomes "e10,". A negative value prints
			// as the full 16-digit two's-complement form.
			str += lFullApTime.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			// lFullApTime is the final field, so a failure here leaves login_id and EndPointID
			// already parsed.
			if (!ParseLong(ref p, ref lFullApTime)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_ChangePoint
	/// 功能:通知账号数据改变(魔法钻石数量)
	/// </summary>
	public class M2A_ChangePoint:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 当前唯一ID
		/// </summary>
		public long lCheckID;

		/// <summary>
		/// Packed as an unsigned 32-bit value between lCheckID and nSpendPoints, and parsed with
		/// ParseUInt in the same slot.
		/// </summary>
		public uint uShopID;

		/// <summary>
		/// 减少的真钻数量
		/// </summary>
		public int nSpendPoints;

		/// <summary>
		/// 减少的免费钻数量
		/// </summary>
		public int nSpendFreePoints;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangePoint()
		{
			// Sets the tag for the six-field point-change layout, the longest layout in this
			// group.
			ID = ProtocolID.M2A_ChangePoint;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			// After the base members come login_id, EndPointID, lCheckID, uShopID, nSpendPoints
			// and nSpendFreePoints. The two spend counts are separate signed 32-bit values, with
			// nSpendPoints first.
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			packer.Pack_int64(lCheckID);
			packer.Pack_uint32(uShopID);
			packer.Pack_int32(nSpendPoints);
			packer.Pack_int32(nSpendFreePoints);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			lCheckID = Unpacker.Get_int64();
			// uShopID is read with Get_uint32 to match the Pack_uint32 that wrote it. It sits
			// between the 64-bit lCheckID and the two 32-bit spend counts.
			uShopID = Unpacker.Get_uint32();
			nSpendPoints = Unpacker.Get_int32();
			nSpendFreePoints = Unpacker.Get_int32();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			str += lCheckID.ToString("x") + ",";
			// Example: lCheckID 1, uShopID 20, nSpendPoints 5 and nSpendFreePoints 0 produce
			// "1,14,5,0," after the login_id and EndPointID text.
			str += uShopID.ToString("x") + ",";
			str += nSpendPoints.ToString("x") + ",";
			str += nSpendFreePoints.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			if (!ParseLong(ref p, ref lCheckID)) return false;
			// ParseUInt matches the unsigned type of uShopID. The two spend counts that follow go
			// back through ParseInt.
			if (!ParseUInt(ref p, ref uShopID)) return false;
			if (!ParseInt(ref p, ref nSpendPoints)) return false;
			if (!ParseInt(ref p, ref nSpendFreePoints)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_AddFreePoint
	/// 功能:通知账号数据改变(魔法钻石数量)
	/// </summary>
	public class M2A_AddFreePoint:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 数量
		/// </summary>
		public int nNum;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_AddFreePoint()
		{
			// Same three-field layout as M2A_ChangeFriend and M2A_ChangeGold, so only this tag
			// identifies the message.
			ID = ProtocolID.M2A_AddFreePoint;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			// nNum is the signed 32-bit count written after the identity fields.
			packer.Pack_int32(nNum);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			// For example, nNum 0 is written as "0,", so a zero count still takes its own
			// comma-separated slot.
			str += nNum.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			// Parses nNum last. A failure on it returns false after login_id and EndPointID have
			// already been set.
			if (!ParseInt(ref p, ref nNum)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_ChangeExp
	/// 功能:通知账号数据改变(经验、HERO精英等级)
	/// </summary>
	public class M2A_ChangeExp:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 经验
		/// </summary>
		public long lExp;

		/// <summary>
		/// HERO精英等级
		/// </summary>
		public byte cLevel;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangeExp()
		{
			// Sets the tag for the layout that ends in a 64-bit lExp and a one-byte cLevel.
			ID = ProtocolID.M2A_ChangeExp;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			packer.Pack_int64(lExp);
			// cLevel is packed as a single byte, so only values 0 to 255 can be carried. It is the
			// last field, after the 64-bit lExp.
			packer.Pack_byte(cLevel);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			lExp = Unpacker.Get_int64();
			// Get_byte reads back the single byte written by Pack_byte.
			cLevel = Unpacker.Get_byte();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			str += lExp.ToString("x") + ",";
			// cLevel is written without zero padding, so 12 becomes "c," and 255 becomes "ff,".
			str += cLevel.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			if (!ParseLong(ref p, ref lExp)) return false;
			// ParseByte fills the byte-sized cLevel, keeping the text form consistent with the
			// binary field width.
			if (!ParseByte(ref p, ref cLevel)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:M2A_ChangeGodGift
	/// 功能:通知账号数据改变(上帝的礼物数量)
	/// </summary>
	public class M2A_ChangeGodGift:ProtocolBase
	{
		/// <summary>
		/// 玩家账号
		/// </summary>
		public long login_id;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 数量
		/// </summary>
		public int nNum;

		/// <summary>
		/// 构造函数
		/// </summary>
		public M2A_ChangeGodGift()
		{
			// Same three-field layout as the other count messages here. The tag is the only
			// difference in the packed bytes.
			ID = ProtocolID.M2A_ChangeGodGift;
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packID">打包用的id</param>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			
			if (packID) 
				packer.PackU32((uint)ID);
			
			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		/// <summary>
		/// 打包
		/// </summary>
		/// <param name="packer">打包用的包</param>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
			// nNum is written after login_id and EndPointID, the same slot that UnpackMembers
			// reads.
			packer.Pack_int32(nNum);
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="UnpackData">用来拆包的数据</param>
		/// <param name="unpackID">用来拆包用的id</param>
		public override void DefaultUnpack(byte[] UnpackData,bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID) 
				ID = (ProtocolID)unpacker.GetU32();
			
			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// 拆包
		/// </summary>
		/// <param name="Unpacker">用来拆包的包</param>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// 获得协议内容
		/// </summary>
		/// <returns>返回协议内容</returns>
		public override string DefaultToString() 
		{
			string str = base.DefaultToString();
			if (str != string.Empty) 
				str = "{" + str + "},";
			str += login_id.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			// Trailing comma after nNum matches the comma-terminated form that the other fields
			// use.
			str += nNum.ToString("x") + ",";
			
			return str;
		}

		/// <summary>
		/// 从字符串中解析出协议
		/// </summary>
		/// <param name="p">字符串</param>
		/// <returns>true 解析协议成功 false 解析协议失败</returns>
		public override bool DefaultParse(ref string p)	
		{
			if (p == string.Empty) 
				return true; 
			
			if (p[0] == '{') 
			{ 
				p = p.Substring(1); 
				if (!base.DefaultParse(ref p)) 
					return false; 
				
				int Index_Temp = p.IndexOf("},"); 
				if (Index_Temp >= 0) 
					p = p.Substring(Index_Temp + 2); 
			} 

			if (!ParseLong(ref p, ref login_id)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;
			// The last field parsed. Success on all three returns true, leaving p positioned after
			// the consumed text.
			if (!ParseInt(ref p, ref nNum)) return false;

			return true; 
		}
	}
	#endregion
}
