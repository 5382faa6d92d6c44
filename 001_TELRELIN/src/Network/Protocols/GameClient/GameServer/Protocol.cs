/*
 * Defines message classes that derive from ProtocolBase and hold plain public fields. Each class
 * converts its fields to and from two forms: a binary buffer built with BinaryPacker and read back
 * with BinaryUnpacker, and a comma-separated text line. DefaultPack can write the protocol ID
 * first, then calls PackMembers, which lets the base class write its own fields before writing
 * this class's fields. DefaultUnpack mirrors those steps in the same order and stores in
 * UnpackedIndex where reading stopped. DefaultToString and DefaultParse do the same for text,
 * wrapping any non-empty base text in braces. Fields carry no names or tags, so in each class the
 * write order and the read order must stay identical.
 */
using System;
using System.Xml.Serialization;
namespace TELRELIN.Network.Protocols.GameClient.GameServer{
	/// <summary>
	/// Point counters sent as one message. The six int fields are written, read, printed and parsed
	/// in the order declared below, so a new field must go at the same position in all four member
	/// methods.
	/// </summary>
	public class M2C_PointsData : ProtocolBase
	{
		public int nPoints;
		public int nFreePoints;
		public int nPointsSpend;
		public int nFreePointsSpend;
		public int nTotalPoints;
		public int nTotalFreePoints;
		/// <summary>
		/// 生成协议M2C_PointsData，并设定协议号
		/// </summary>
		public M2C_PointsData() { ID = ProtocolID.M2C_PointsData; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			// A new packer is made on each call, so Data holds only this message's bytes and
			// nothing from an earlier pack.
			BinaryPacker Packer = new BinaryPacker();
			// With packID false, the buffer starts directly with the member fields. The receiver
			// must then call DefaultUnpack with unpackID false, or it will read the first field as
			// the protocol ID.
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			// Each call replaces Data; nothing is appended to it.
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			// Base fields go first. UnpackMembers also reads the base first, and changing either
			// side would shift every later field.
			base.PackMembers(ref packer);
			// The order is nPoints, nFreePoints, nPointsSpend, nFreePointsSpend, nTotalPoints,
			// nTotalFreePoints, and it matches UnpackMembers line by line.
			packer.Pack_int32(nPoints);
			packer.Pack_int32(nFreePoints);
			packer.Pack_int32(nPointsSpend);
			packer.Pack_int32(nFreePointsSpend);
			packer.Pack_int32(nTotalPoints);
			packer.Pack_int32(nTotalFreePoints);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			// The unpacker starts at the beginning of UnpackData. The buffer must therefore begin
			// with the protocol ID or with the first member, depending on how packID was set when
			// it was packed.
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			// The ID read here replaces the one the constructor set.
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			// UnpackedIndex is the unpacker's position after the last field, so a caller can tell
			// how many bytes of UnpackData this message used.
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			// Reads the fields in exactly the order PackMembers writes them.
			base.UnpackMembers(ref Unpacker);
			nPoints = Unpacker.Get_int32();
			nFreePoints = Unpacker.Get_int32();
			nPointsSpend = Unpacker.Get_int32();
			nFreePointsSpend = Unpacker.Get_int32();
			nTotalPoints = Unpacker.Get_int32();
			nTotalFreePoints = Unpacker.Get_int32();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			// Base text comes first. When it is empty, no braces are added and the text starts
			// directly with this class's fields.
			string Ret = base.DefaultToString();
			// Example: base text "7," becomes "{7,},", so DefaultParse can detect the base part by
			// its leading brace and skip past "},".
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			// The "x" format writes lowercase hexadecimal, so an nPoints of 255 appears as "ff"
			// and -1 as "ffffffff". Every field is followed by a comma, the last one included.
			Ret = Ret + nPoints.ToString("x") + ",";
			Ret = Ret + nFreePoints.ToString("x") + ",";
			Ret = Ret + nPointsSpend.ToString("x") + ",";
			Ret = Ret + nFreePointsSpend.ToString("x") + ",";
			Ret = Ret + nTotalPoints.ToString("x") + ",";
			Ret = Ret + nTotalFreePoints.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// An empty string counts as success and leaves every field unchanged.
			if (p == string.Empty) {return true;}
			// A leading brace marks base-class text written by DefaultToString.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				// The base parser reads its own fields from p. If it fails, parsing of this class
				// stops too.
				if (!base.DefaultParse(ref p)){ return false; }
				// Skips everything the base left, up to and including the first "},". Example: if
				// p is "},ff,0," after the base, idx is 0 and p becomes "ff,0,". If no "}," is
				// found, p is used as it stands.
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			// Each Parse call reads the next value from p and shortens p. The first failure
			// returns false; fields already parsed keep their new values and later ones keep their
			// old ones.
			if (!ParseInt(ref p, ref nPoints)) { return false; }
			if (!ParseInt(ref p, ref nFreePoints)) { return false; }
			if (!ParseInt(ref p, ref nPointsSpend)) { return false; }
			if (!ParseInt(ref p, ref nFreePointsSpend)) { return false; }
			if (!ParseInt(ref p, ref nTotalPoints)) { return false; }
			if (!ParseInt(ref p, ref nTotalFreePoints)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// Account resource values, with the same layout rules as the point message. Four int fields
	/// come first and the 64-bit experience value comes last.
	/// </summary>
	public class M2C_AccResData : ProtocolBase
	{
		public int nGold;
		public int nFriendPoint;
		public int nGodGiftPoint;
		public int nLv;
		public long lExp;
		/// <summary>
		/// 生成协议M2C_AccResData，并设定协议号
		/// </summary>
		public M2C_AccResData() { ID = ProtocolID.M2C_AccResData; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int32(nGold);
			packer.Pack_int32(nFriendPoint);
			packer.Pack_int32(nGodGiftPoint);
			packer.Pack_int32(nLv);
			// lExp is the only 64-bit field here. Packing it with a 32-bit call on only one side
			// would misalign the two sides from this point on.
			packer.Pack_int64(lExp);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nGold = Unpacker.Get_int32();
			nFriendPoint = Unpacker.Get_int32();
			nGodGiftPoint = Unpacker.Get_int32();
			nLv = Unpacker.Get_int32();
			// Uses Get_int64 to match the Pack_int64 in PackMembers.
			lExp = Unpacker.Get_int64();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + nGold.ToString("x") + ",";
			Ret = Ret + nFriendPoint.ToString("x") + ",";
			Ret = Ret + nGodGiftPoint.ToString("x") + ",";
			Ret = Ret + nLv.ToString("x") + ",";
			// A long is printed in hex as well, so an lExp of 4096 appears as "1000".
			Ret = Ret + lExp.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			if (!ParseInt(ref p, ref nGold)) { return false; }
			if (!ParseInt(ref p, ref nFriendPoint)) { return false; }
			if (!ParseInt(ref p, ref nGodGiftPoint)) { return false; }
			if (!ParseInt(ref p, ref nLv)) { return false; }
			// Uses ParseLong rather than ParseInt, matching the 64-bit field.
			if (!ParseLong(ref p, ref lExp)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// A wide player record sent as one message: points, level and experience, name, flags, times,
	/// strings and counters. Its field order is the binary and text layout, so PackMembers,
	/// UnpackMembers, DefaultToString and DefaultParse must list the fields in the same order.
	/// </summary>
	public class PlayerDBData : ProtocolBase
	{
		public long login_id;
		public int nPoints;
		public int nFreePoints;
		public int nPointsSpend;
		public int nFreePointsSpend;
		public int nTotalPoints;
		public int nTotalFreePoints;
		/// <summary>
		/// Starts at 1, so a new record that is never unpacked or parsed reports level 1, not 0.
		/// </summary>
		public byte cLevel = 1;
		public long lExp;
		/// <summary>
		/// The string fields start as empty strings rather than null, so a new object holds no null
		/// strings.
		/// </summary>
		public string pName = string.Empty;
		public uint uFlag;
		public byte cGmlevel;
		public long lLoginTime;
		public long lLogoutTime;
		public uint uTotalOnLineTime;
		public long lCreateTime;
		public string pMessage = string.Empty;
		public string pIPAddress = string.Empty;
		public string sAccount = string.Empty;
		public int nGold;
		public int nFriendPoint;
		public int nGodGiftPoint;
		public uint uSpecialSkillID;
		public string pInviteID = string.Empty;
		public long lDailyGiftTime;
		public uint uDailyGiftID;
		public uint uDailyGiftDay;
		public string pBuyHero = string.Empty;
		public string pSellHero = string.Empty;
		public byte cBuyMoneyTimes;
		public long lGodFoodTime;
		/// <summary>
		/// 生成协议PlayerDBData，并设定协议号
		/// </summary>
		public PlayerDBData() { ID = ProtocolID.PlayerDBData; }

		/// <summary>
		/// Each read builds a new object, so a caller can change the result without affecting later
		/// reads. pBuyHero and pSellHero are not in the initializer, but their own field
		/// initializers also give string.Empty.
		/// </summary>
		public static PlayerDBData Empty
		{
			get
			{
				// In the result, cLevel is 1 through its field initializer and every other number
				// field is 0.
				return new PlayerDBData()
				{
					pName = string.Empty,
					pMessage = string.Empty,
					pIPAddress = string.Empty,
					sAccount = string.Empty,
					pInviteID = string.Empty,
				};
			}
		}
		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			// Follows the same packing steps as the smaller messages; only PackMembers differs.
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// login_id leads the record as a 64-bit value. The mix of byte, 32-bit, 64-bit and
			// string writes below is matched call for call by the Get_ calls in UnpackMembers.
			packer.Pack_int64(login_id);
			packer.Pack_int32(nPoints);
			packer.Pack_int32(nFreePoints);
			packer.Pack_int32(nPointsSpend);
			packer.Pack_int32(nFreePointsSpend);
			packer.Pack_int32(nTotalPoints);
			packer.Pack_int32(nTotalFreePoints);
			// cLevel and cGmlevel are single bytes, so each holds values from 0 to 255.
			packer.Pack_byte(cLevel);
			packer.Pack_int64(lExp);
			// Strings are written with Pack_string and read back with Get_string at the same point
			// in the sequence.
			packer.Pack_string(pName);
			packer.Pack_uint32(uFlag);
			packer.Pack_byte(cGmlevel);
			packer.Pack_int64(lLoginTime);
			packer.Pack_int64(lLogoutTime);
			packer.Pack_uint32(uTotalOnLineTime);
			packer.Pack_int64(lCreateTime);
			packer.Pack_string(pMessage);
			packer.Pack_string(pIPAddress);
			packer.Pack_string(sAccount);
			packer.Pack_int32(nGold);
			packer.Pack_int32(nFriendPoint);
			packer.Pack_int32(nGodGiftPoint);
			packer.Pack_uint32(uSpecialSkillID);
			packer.Pack_string(pInviteID);
			packer.Pack_int64(lDailyGiftTime);
			packer.Pack_uint32(uDailyGiftID);
			packer.Pack_uint32(uDailyGiftDay);
			packer.Pack_string(pBuyHero);
			packer.Pack_string(pSellHero);
			packer.Pack_byte(cBuyMoneyTimes);
			// lGodFoodTime is the last field. Fields added after it in all four member methods
			// leave the positions of the existing fields unchanged.
			packer.Pack_int64(lGodFoodTime);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			// As in the other classes, the caller chooses whether the buffer starts with an ID.
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reads the fields in the same order PackMembers writes them.
			login_id = Unpacker.Get_int64();
			nPoints = Unpacker.Get_int32();
			nFreePoints = Unpacker.Get_int32();
			nPointsSpend = Unpacker.Get_int32();
			nFreePointsSpend = Unpacker.Get_int32();
			nTotalPoints = Unpacker.Get_int32();
			nTotalFreePoints = Unpacker.Get_int32();
			cLevel = Unpacker.Get_byte();
			lExp = Unpacker.Get_int64();
			// pName and the other strings take whatever Get_string returns, so the empty-string
			// initializers no longer decide their values after an unpack.
			pName = Unpacker.Get_string();
			uFlag = Unpacker.Get_uint32();
			cGmlevel = Unpacker.Get_byte();
			lLoginTime = Unpacker.Get_int64();
			lLogoutTime = Unpacker.Get_int64();
			uTotalOnLineTime = Unpacker.Get_uint32();
			lCreateTime = Unpacker.Get_int64();
			pMessage = Unpacker.Get_string();
			pIPAddress = Unpacker.Get_string();
			sAccount = Unpacker.Get_string();
			nGold = Unpacker.Get_int32();
			nFriendPoint = Unpacker.Get_int32();
			nGodGiftPoint = Unpacker.Get_int32();
			uSpecialSkillID = Unpacker.Get_uint32();
			pInviteID = Unpacker.Get_string();
			lDailyGiftTime = Unpacker.Get_int64();
			uDailyGiftID = Unpacker.Get_uint32();
			uDailyGiftDay = Unpacker.Get_uint32();
			pBuyHero = Unpacker.Get_string();
			pSellHero = Unpacker.Get_string();
			cBuyMoneyTimes = Unpacker.Get_byte();
			lGodFoodTime = Unpacker.Get_int64();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			// Uses the same text layout as the other classes, with the base text in braces when
			// present.
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + login_id.ToString("x") + ",";
			Ret = Ret + nPoints.ToString("x") + ",";
			Ret = Ret + nFreePoints.ToString("x") + ",";
			Ret = Ret + nPointsSpend.ToString("x") + ",";
			Ret = Ret + nFreePointsSpend.ToString("x") + ",";
			Ret = Ret + nTotalPoints.ToString("x") + ",";
			Ret = Ret + nTotalFreePoints.ToString("x") + ",";
			// Bytes are printed in hex too, so a level of 10 appears as "a".
			Ret = Ret + cLevel.ToString("x") + ",";
			Ret = Ret + lExp.ToString("x") + ",";
			// Strings are copied into the text as they are, with no hex conversion or quoting.
			Ret = Ret + pName + ",";
			Ret = Ret + uFlag.ToString("x") + ",";
			Ret = Ret + cGmlevel.ToString("x") + ",";
			Ret = Ret + lLoginTime.ToString("x") + ",";
			Ret = Ret + lLogoutTime.ToString("x") + ",";
			Ret = Ret + uTotalOnLineTime.ToString("x") + ",";
			Ret = Ret + lCreateTime.ToString("x") + ",";
			Ret = Ret + pMessage + ",";
			Ret = Ret + pIPAddress + ",";
			Ret = Ret + sAccount + ",";
			Ret = Ret + nGold.ToString("x") + ",";
			Ret = Ret + nFriendPoint.ToString("x") + ",";
			Ret = Ret + nGodGiftPoint.ToString("x") + ",";
			Ret = Ret + uSpecialSkillID.ToString("x") + ",";
			Ret = Ret + pInviteID + ",";
			Ret = Ret + lDailyGiftTime.ToString("x") + ",";
			Ret = Ret + uDailyGiftID.ToString("x") + ",";
			Ret = Ret + uDailyGiftDay.ToString("x") + ",";
			Ret = Ret + pBuyHero + ",";
			Ret = Ret + pSellHero + ",";
			Ret = Ret + cBuyMoneyTimes.ToString("x") + ",";
			Ret = Ret + lGodFoodTime.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// An empty input succeeds and leaves the whole record unchanged, cLevel included.
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			// Each parse helper matches its field's type: ParseLong for long, ParseInt for int,
			// ParseUInt for uint, ParseByte for byte and ParseString for string. The order is the
			// one DefaultToString writes.
			if (!ParseLong(ref p, ref login_id)) { return false; }
			if (!ParseInt(ref p, ref nPoints)) { return false; }
			if (!ParseInt(ref p, ref nFreePoints)) { return false; }
			if (!ParseInt(ref p, ref nPointsSpend)) { return false; }
			if (!ParseInt(ref p, ref nFreePointsSpend)) { return false; }
			if (!ParseInt(ref p, ref nTotalPoints)) { return false; }
			if (!ParseInt(ref p, ref nTotalFreePoints)) { return false; }
			if (!ParseByte(ref p, ref cLevel)) { return false; }
			if (!ParseLong(ref p, ref lExp)) { return false; }
			// ParseString reads the name from the same position where DefaultToString wrote it.
			if (!ParseString(ref p, ref pName)) { return false; }
			if (!ParseUInt(ref p, ref uFlag)) { return false; }
			if (!ParseByte(ref p, ref cGmlevel)) { return false; }
			if (!ParseLong(ref p, ref lLoginTime)) { return false; }
			if (!ParseLong(ref p, ref lLogoutTime)) { return false; }
			if (!ParseUInt(ref p, ref uTotalOnLineTime)) { return false; }
			if (!ParseLong(ref p, ref lCreateTime)) { return false; }
			if (!ParseString(ref p, ref pMessage)) { return false; }
			if (!ParseString(ref p, ref pIPAddress)) { return false; }
			if (!ParseString(ref p, ref sAccount)) { return false; }
			if (!ParseInt(ref p, ref nGold)) { return false; }
			if (!ParseInt(ref p, ref nFriendPoint)) { return false; }
			if (!ParseInt(ref p, ref nGodGiftPoint)) { return false; }
			if (!ParseUInt(ref p, ref uSpecialSkillID)) { return false; }
			if (!ParseString(ref p, ref pInviteID)) { return false; }
			if (!ParseLong(ref p, ref lDailyGiftTime)) { return false; }
			if (!ParseUInt(ref p, ref uDailyGiftID)) { return false; }
			if (!ParseUInt(ref p, ref uDailyGiftDay)) { return false; }
			if (!ParseString(ref p, ref pBuyHero)) { return false; }
			if (!ParseString(ref p, ref pSellHero)) { return false; }
			if (!ParseByte(ref p, ref cBuyMoneyTimes)) { return false; }
			// The method returns true only after every field has been read without failure.
			if (!ParseLong(ref p, ref lGodFoodTime)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// Carries one array of uint values. The array is packed, unpacked, printed and parsed as a
	/// single member.
	/// </summary>
	public class M2C_UpdateFindItemList : ProtocolBase
	{
		/// <summary>
		/// Stays null until it is assigned, unpacked or parsed.
		/// </summary>
		public uint[] uFindItemList;
		/// <summary>
		/// 生成协议M2C_UpdateFindItemList，并设定协议号
		/// </summary>
		public M2C_UpdateFindItemList() { ID = ProtocolID.M2C_UpdateFindItemList; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// PackArray writes the whole array in one call, and UnpackMembers reads it back with
			// GetArray_uint32.
			packer.PackArray(uFindItemList);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// The assignment replaces the array reference this object holds.
			uFindItemList = Unpacker.GetArray_uint32();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			// ArrayToString builds the text for the whole array, which is then followed by a
			// single comma like any other field.
			Ret = Ret + ArrayToString(uFindItemList) + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			// ParseArray takes an out parameter, so the current array is not passed in and the
			// field is set by that call.
			if (!ParseArray(ref p, out uFindItemList)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// One stored item row, with flag constants for the bits of uFlag.
	/// </summary>
	public class DB_ITEM_DATA : ProtocolBase
	{
		/// <summary>
		/// FLAG_BATTLEITEM1 and FLAG_BATTLEITEM2 are separate single bits, 1 and 2, so both can be
		/// set at once. A uFlag of 3 has both, and a test such as (uFlag &amp; FLAG_BATTLEITEM2) !=
		/// 0 checks one bit without the other.
		/// </summary>
		public const uint FLAG_BATTLEITEM1 = 1;
		/// <summary>
		/// 标记为战斗物品栏2，默认也标记为战斗物品栏1
		/// </summary>
		public const uint FLAG_BATTLEITEM2 = 2;
		public long lUniqID;
		public long login_id;
		public uint uItemID;
		/// <summary>
		/// Declared as uint and moved with the uint32 calls in all four member methods, so it holds
		/// 32 bits.
		/// </summary>
		public uint lWhoEquipUniqID;
		public uint uLv;
		/// <summary>
		/// The only byte-sized field in this record, so it holds 0 to 255.
		/// </summary>
		public byte cMoldLv;
		public uint uNum;
		public uint uStartValue;
		public uint GrowUpValue;
		/// <summary>
		/// 特殊标志位，FLAG_BATTLEITEM1表示该物品已放在战斗物品栏1，FLAG_BATTLEITEM2表示放在战斗物品栏2
		/// </summary>
		public uint uFlag;
		/// <summary>
		/// 生成协议DB_ITEM_DATA，并设定协议号
		/// </summary>
		public DB_ITEM_DATA() { ID = ProtocolID.DB_ITEM_DATA; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// lUniqID and login_id are the two 64-bit fields, and they lead the layout.
			packer.Pack_int64(lUniqID);
			packer.Pack_int64(login_id);
			packer.Pack_uint32(uItemID);
			packer.Pack_uint32(lWhoEquipUniqID);
			packer.Pack_uint32(uLv);
			packer.Pack_byte(cMoldLv);
			packer.Pack_uint32(uNum);
			packer.Pack_uint32(uStartValue);
			packer.Pack_uint32(GrowUpValue);
			// uFlag is written last, after GrowUpValue, and UnpackMembers reads it last.
			packer.Pack_uint32(uFlag);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// Reads the fields in the same order PackMembers writes them.
			lUniqID = Unpacker.Get_int64();
			login_id = Unpacker.Get_int64();
			uItemID = Unpacker.Get_uint32();
			lWhoEquipUniqID = Unpacker.Get_uint32();
			uLv = Unpacker.Get_uint32();
			cMoldLv = Unpacker.Get_byte();
			uNum = Unpacker.Get_uint32();
			uStartValue = Unpacker.Get_uint32();
			GrowUpValue = Unpacker.Get_uint32();
			uFlag = Unpacker.Get_uint32();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + lUniqID.ToString("x") + ",";
			Ret = Ret + login_id.ToString("x") + ",";
			Ret = Ret + uItemID.ToString("x") + ",";
			Ret = Ret + lWhoEquipUniqID.ToString("x") + ",";
			Ret = Ret + uLv.ToString("x") + ",";
			Ret = Ret + cMoldLv.ToString("x") + ",";
			Ret = Ret + uNum.ToString("x") + ",";
			Ret = Ret + uStartValue.ToString("x") + ",";
			Ret = Ret + GrowUpValue.ToString("x") + ",";
			// A uFlag with both battle-item bits set prints as "3".
			Ret = Ret + uFlag.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			// Parses the fields in the same order, and with the same types, as DefaultToString
			// writes them.
			if (!ParseLong(ref p, ref lUniqID)) { return false; }
			if (!ParseLong(ref p, ref login_id)) { return false; }
			if (!ParseUInt(ref p, ref uItemID)) { return false; }
			if (!ParseUInt(ref p, ref lWhoEquipUniqID)) { return false; }
			if (!ParseUInt(ref p, ref uLv)) { return false; }
			if (!ParseByte(ref p, ref cMoldLv)) { return false; }
			if (!ParseUInt(ref p, ref uNum)) { return false; }
			if (!ParseUInt(ref p, ref uStartValue)) { return false; }
			if (!ParseUInt(ref p, ref GrowUpValue)) { return false; }
			if (!ParseUInt(ref p, ref uFlag)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// A shop row holding an account id, a shop id and a count.
	/// </summary>
	public class DB_SHOP_DATA : ProtocolBase
	{
		public long lAccID;
		public uint uShopID;
		/// <summary>
		/// Signed, so it can carry negative values; -1 prints as "ffffffff".
		/// </summary>
		public int nNum;
		/// <summary>
		/// 生成协议DB_SHOP_DATA，并设定协议号
		/// </summary>
		public DB_SHOP_DATA() { ID = ProtocolID.DB_SHOP_DATA; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lAccID);
			packer.Pack_uint32(uShopID);
			// nNum is written last, as an int32, and read with Get_int32 at the same position.
			packer.Pack_int32(nNum);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAccID = Unpacker.Get_int64();
			uShopID = Unpacker.Get_uint32();
			nNum = Unpacker.Get_int32();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + lAccID.ToString("x") + ",";
			Ret = Ret + uShopID.ToString("x") + ",";
			// Example: lAccID 16, uShopID 2 and nNum 3 give "10,2,3,".
			Ret = Ret + nNum.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			if (!ParseLong(ref p, ref lAccID)) { return false; }
			if (!ParseUInt(ref p, ref uShopID)) { return false; }
			// Parses with ParseInt, not ParseUInt, to match the signed field.
			if (!ParseInt(ref p, ref nNum)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// A request holding a login id and an endpoint id. M2A_LoadShopData uses the same two fields
	/// in the same layout.
	/// </summary>
	public class M2A_LoadHeroData : ProtocolBase
	{
		public long login_id;
		/// <summary>
		/// Unsigned 64-bit: packed with Pack_uint64, read with Get_uint64 and parsed with
		/// ParseULong.
		/// </summary>
		public ulong EndPointID;
		/// <summary>
		/// 生成协议M2A_LoadHeroData，并设定协议号
		/// </summary>
		public M2A_LoadHeroData() { ID = ProtocolID.M2A_LoadHeroData; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			// login_id comes before EndPointID in the binary form and in the text.
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			// Reads EndPointID second, matching PackMembers.
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + login_id.ToString("x") + ",";
			Ret = Ret + EndPointID.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			if (!ParseLong(ref p, ref login_id)) { return false; }
			// Uses ParseULong for the unsigned 64-bit field.
			if (!ParseULong(ref p, ref EndPointID)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// A reply carrying an array of DB_HERO_DATA records followed by EndPointID.
	/// </summary>
	public class A2M_LoadHeroData : ProtocolBase
	{
		/// <summary>
		/// The elements are ProtocolBase messages and are read back with
		/// GetArray_ProtocolBase&lt;DB_HERO_DATA&gt;.
		/// </summary>
		public DB_HERO_DATA[] HeroData;
		public ulong EndPointID;
		/// <summary>
		/// 生成协议A2M_LoadHeroData，并设定协议号
		/// </summary>
		public A2M_LoadHeroData() { ID = ProtocolID.A2M_LoadHeroData; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// The array comes before EndPointID, so a reader must get through the whole array
			// before it reaches EndPointID.
			packer.PackArray(HeroData);
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			// The type argument names the element type to read, and it must match the type packed
			// on the other side.
			HeroData = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			// ArrayToString prints the records, and one comma then separates them from EndPointID.
			Ret = Ret + ArrayToString(HeroData) + ",";
			Ret = Ret + EndPointID.ToString("x") + ",";
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			// The array is parsed first, leaving p positioned at EndPointID.
			if (!ParseArray<DB_HERO_DATA>(ref p, out HeroData)) { return false; }
			if (!ParseULong(ref p, ref EndPointID)) { return false; }
			return true;
		}

	}

	/// <summary>
	/// The same layout as M2A_LoadHeroData, with its own protocol ID set by the constructor.
	/// </summary>
	public class M2A_LoadShopData : ProtocolBase
	{
		public long login_id;
		public ulong EndPointID;
		/// <summary>
		/// 生成协议M2A_LoadShopData，并设定协议号
		/// </summary>
		public M2A_LoadShopData() { ID = ProtocolID.M2A_LoadShopData; }

		/// <summary>
		/// 默认打包，自动填充协议号部分。如果不想使用，请调用后面带参的打包函数
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker Packer = new BinaryPacker();
			if (packID)
			{Packer.PackU32((uint)ID); }
			PackMembers(ref Packer);
			Data = Packer.GetBuffer();
		}
		
		/// <summary>
		/// 打包成员变量，可用于嵌套调用
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			// The same two fields, in the same order, as UnpackMembers reads them.
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>
		/// 默认解包方法，如果不想使用自动解包，并不自己提取协议号的，请调用其他解包函数
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);
			if (unpackID) { ID = (ProtocolID)Unpacker.GetU32(); }
			UnpackMembers(ref Unpacker);
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// 解包成员变量，可用于嵌套调用
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			// Reads login_id and then EndPointID.
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>
		/// 转换成字符串
		/// </summary>
		public override string DefaultToString()
		{
			string Ret = base.DefaultToString();
			if (Ret != string.Empty) {Ret = "{" + Ret + "},";}
			Ret = Ret + login_id.ToString("x") + ",";
			Ret = Ret + EndPointID.ToString("x") + ",";
			// Example: login_id 255 and EndPointID 1 give "ff,1,".
			return Ret;
		}

		/// <summary>
		/// 从字符串解析
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty) {return true;}
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p)){ return false; }
				int idx = p.IndexOf("},");
				if (idx >= 0){ p = p.Substring(idx + 2); }
			}
			if (!ParseLong(ref p, ref login_id)) { return false; }
			// Returns false as soon as either value fails to parse.
			if (!ParseULong(ref p, ref EndPointID)) { return false; }
			return true;
		}

	}
}
