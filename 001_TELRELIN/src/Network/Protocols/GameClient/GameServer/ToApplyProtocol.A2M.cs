
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	#region civil war
	/// <summary>
	/// 协议名:A2M_ChangeFriend
	/// 功能:通知账号数据改变(好友数量)
	/// </summary>
	public class A2M_ChangeFriend:ProtocolBase
	{
		/// <summary>
		/// 好友数量
		/// </summary>
		public int nFriend;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 构造函数
		/// </summary>
		public A2M_ChangeFriend()
		{
			// A2M messages put the value before EndPointID, the reverse of M2A; each class keeps
			// its own order.
			ID = ProtocolID.A2M_ChangeFriend;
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
			// nFriend is written before EndPointID; UnpackMembers and DefaultParse read them in
			// the same order.
			packer.Pack_int32(nFriend);
			packer.Pack_uint64(EndPointID);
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
			nFriend = Unpacker.Get_int32();
			EndPointID = Unpacker.Get_uint64();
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
			str += nFriend.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			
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

			if (!ParseInt(ref p, ref nFriend)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:A2M_ChangeGoldByAccount
	/// 功能:通知账号数据改变(金币数量)
	/// </summary>
	public class A2M_ChangeGoldByAccount:ProtocolToClient
	{
		/// <summary>
		/// 金币数量
		/// </summary>
		public int nGold;

		/// <summary>
		/// 构造函数
		/// </summary>
		public A2M_ChangeGoldByAccount()
		{
			ID = ProtocolID.A2M_ChangeGoldByAccount;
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
			// Base fields come before nGold, so reading nGold depends on the base reader consuming
			// exactly what the base writer wrote.
			base.PackMembers(ref packer);
			packer.Pack_int32(nGold);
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
			nGold = Unpacker.Get_int32();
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
			str += nGold.ToString("x") + ",";
			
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

			if (!ParseInt(ref p, ref nGold)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:A2M_ChangeAP
	/// 功能:通知账号数据改变(体力时间)
	/// </summary>
	public class A2M_ChangeAP:ProtocolBase
	{
		/// <summary>
		/// 体力最大时间
		/// </summary>
		public long lFullApTime;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 构造函数
		/// </summary>
		public A2M_ChangeAP()
		{
			ID = ProtocolID.A2M_ChangeAP;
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
			// The time is written before EndPointID, the reverse of M2A_ChangeAP.
			packer.Pack_int64(lFullApTime);
			packer.Pack_uint64(EndPointID);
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
			lFullApTime = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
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
			str += lFullApTime.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			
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

			if (!ParseLong(ref p, ref lFullApTime)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;

			return true; 
		}
	}

	/// <summary>
	/// 协议名:A2M_ChangeGodGift
	/// 功能:通知账号数据改变(上帝的礼物数量)
	/// </summary>
	public class A2M_ChangeGodGift:ProtocolBase
	{
		/// <summary>
		/// 上帝的礼物数量改变的数量
		/// </summary>
		public int nGodGift;

		/// <summary>
		/// 网络层标志
		/// </summary>
		public ulong EndPointID;

		/// <summary>
		/// 构造函数
		/// </summary>
		public A2M_ChangeGodGift()
		{
			ID = ProtocolID.A2M_ChangeGodGift;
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
			// nGodGift is the amount of change, not a total, and it is signed, so a negative value
			// is allowed.
			packer.Pack_int32(nGodGift);
			packer.Pack_uint64(EndPointID);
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
			nGodGift = Unpacker.Get_int32();
			EndPointID = Unpacker.Get_uint64();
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
			str += nGodGift.ToString("x") + ",";
			str += EndPointID.ToString("x") + ",";
			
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

			if (!ParseInt(ref p, ref nGodGift)) return false;
			if (!ParseULong(ref p, ref EndPointID)) return false;

			return true; 
		}
	}
	#endregion
}
