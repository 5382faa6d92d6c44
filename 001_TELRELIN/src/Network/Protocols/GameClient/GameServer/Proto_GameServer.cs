/*
 * Defines message classes that each turn a fixed set of public fields into a binary buffer and
 * back, and into a comma-separated text form and back. A class's constructor stamps its
 * ProtocolID. DefaultPack optionally writes that ID, then PackMembers writes the inherited members
 * followed by the class's own fields. DefaultUnpack and UnpackMembers read them in the same order,
 * and DefaultToString and DefaultParse do the same for text. The four methods of a class must list
 * fields in one identical order, because neither the binary nor the text form carries field names.
 * All classes share the inherited ID, Data and UnpackedIndex members, which these methods fill in.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>   
	/// 获取好友女神们的信息
	/// </summary>
	public class A2M_UpdateFriendHeroData : ProtocolBase
	{
		/// <summary>
		/// Int64 here, while the C2M_ classes below declare login_id as a String, so the same name
		/// is packed with Pack_int64 in some classes and Pack_string in others.
		/// </summary>
		public Int64 login_id;
		/// <summary>
		/// Each element is a ProtocolBase-derived FriendHeroData, so the array is read back with
		/// GetArray_ProtocolBase rather than a primitive array getter.
		/// </summary>
		public FriendHeroData[] FriendHeroDatas;//好友的女神们数据
		public UInt64 EndPointID;

		/// <summary>
		/// Setting ID here means a freshly built message already knows which ProtocolID DefaultPack
		/// should write when packID is true.
		/// </summary>
		public A2M_UpdateFriendHeroData()
		{
			ID = ProtocolID.A2M_UpdateFriendHeroData;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			// A new packer per call means each DefaultPack builds a fresh buffer and never appends
			// to an earlier one.
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				// The ID goes first, as a 32-bit value, so a receiver must call DefaultUnpack with
				// unpackID set to match, or every later field is read from the wrong offset.
				packer.PackU32((UInt32)ID);
			}

			// Goes through the virtual PackMembers, so a subclass that overrides it still has its
			// fields written after these.
			PackMembers(ref packer);
			// Data is replaced by the finished buffer, so calling DefaultPack again discards the
			// previous bytes.
			Data = packer.GetBuffer();
		}

		/// <summary>
		/// Order on the wire is inherited members, then login_id, then the friend array, then
		/// EndPointID, and UnpackMembers reads exactly that sequence.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Writes the three fields in the one order UnpackMembers expects; moving any line here
			// without the matching line there shifts every later field.
			packer.Pack_int64(login_id);
			packer.PackArray(FriendHeroDatas);
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			// The unpacker starts at the beginning of UnpackData, so the array must begin at this
			// message and not at an outer header.
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
			{
				// Only read when the sender packed it; the raw 32-bit value is cast to ProtocolID
				// without a range check, so an unknown number simply becomes an unnamed enum
				// value.
				ID = (ProtocolID)unpacker.GetU32();
			}

			UnpackMembers(ref unpacker);

			// Records the unpacker's Index after the last field, which lets a caller see where
			// this message ended inside UnpackData.
			UnpackedIndex = unpacker.Index;
		}

		/// <summary>
		/// Reads back in the same order PackMembers wrote: inherited members first, then login_id,
		/// FriendHeroDatas and EndPointID.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			// The element type is given explicitly so each array entry is built as a
			// FriendHeroData.
			FriendHeroDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			// When the base contributes text it is wrapped as "{...}," so DefaultParse can tell
			// inherited fields from this class's own fields.
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				// Example: a base text of "7," becomes "{7,}," and this class's fields follow
				// after the closing marker.
				ret = "{" + ret + "},";
			}
			// Numbers are written in lowercase hex with no prefix, e.g. a login_id of 255 becomes
			// "ff,"; ParseLong reads this field back.
			ret += login_id.ToString("x") + ",";
			ret += ProtocolBase.ArrayToString(FriendHeroDatas) + ",";
			ret += EndPointID.ToString("x") + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			// An empty string succeeds without touching any field, so the object keeps whatever
			// values it already held.
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					// Everything up to and including the first "}," is dropped, whatever
					// base.DefaultParse left behind. Example: "{7,},ff,..." becomes "ff,..."
					// before this class parses its own fields.
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// Fields are consumed from the front of p in DefaultToString order; the first one that
			// fails stops the parse and returns false, and fields already parsed keep their new
			// values.
			if (false == ProtocolBase.ParseLong(ref p, ref login_id))
			{
				return false;
			}
			if (false == ProtocolBase.ParseArray<FriendHeroData>(ref p, out FriendHeroDatas))
			{
				return false;
			}
			if (false == ProtocolBase.ParseULong(ref p, ref EndPointID))
			{
				return false;
			}

			return true;
		}

	}

	/// <summary>
	/// Carries EndPointID, one Land record and an array of hero records; the same Land and
	/// PatrolTeam pair appears in M2C_RequestFriendLandAndPatrolTeamData without EndPointID.
	/// </summary>
	public class A2M_RequestFriendLandAndPatrolTeamData : ProtocolBase
	{
		public UInt64 EndPointID;
		/// <summary>
		/// A single nested ProtocolBase object, packed with PackProtocolBase rather than as an
		/// array.
		/// </summary>
		public DB_GODHOUSE_DATA Land;
		public DB_HERO_DATA[] PatrolTeam;

		public A2M_RequestFriendLandAndPatrolTeamData()
		{
			ID = ProtocolID.A2M_RequestFriendLandAndPatrolTeamData;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_uint64(EndPointID);
			// The false argument here must match the false passed to GetProtocolBase in
			// UnpackMembers, since both sides must agree on how the nested object is framed.
			packer.PackProtocolBase(Land, false);
			packer.PackArray(PatrolTeam);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
			{
				// Same optional ID read as the other classes; an ID packed but not unpacked would
				// be taken as the first bytes of EndPointID.
				ID = (ProtocolID)unpacker.GetU32();
			}

			UnpackMembers(ref unpacker);

			UnpackedIndex = unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			EndPointID = Unpacker.Get_uint64();
			// Builds the nested DB_GODHOUSE_DATA from the bytes that follow EndPointID, using the
			// same false flag the packer used.
			Land = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
			PatrolTeam = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			ret += EndPointID.ToString("x") + ",";
			// The nested object's own text is wrapped in braces so that its commas stay grouped
			// when ParseProtocol reads it back; Land.ToString() is called directly, so Land has to
			// be set before this method runs.
			ret += "{" + Land.ToString() + "},";
			ret += ProtocolBase.ArrayToString(PatrolTeam) + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			if (false == ProtocolBase.ParseULong(ref p, ref EndPointID))
			{
				return false;
			}
			// ParseProtocol assigns Land through out, so Land is overwritten by this call whether
			// it succeeds or fails.
			if (false == ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out Land))
			{
				return false;
			}
			if (false == ProtocolBase.ParseArray<DB_HERO_DATA>(ref p, out PatrolTeam))
			{
				return false;
			}

			return true;
		}

	}
	/// <summary>
	/// Same Land and PatrolTeam layout as A2M_RequestFriendLandAndPatrolTeamData, but with no
	/// EndPointID, so the two byte streams are not interchangeable.
	/// </summary>
	public class M2C_RequestFriendLandAndPatrolTeamData : ProtocolBase
	{
		public DB_GODHOUSE_DATA Land;
		public DB_HERO_DATA[] PatrolTeam;

		public M2C_RequestFriendLandAndPatrolTeamData()
		{
			ID = ProtocolID.M2C_RequestFriendLandAndPatrolTeamData;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Land comes first and PatrolTeam second here, the same relative order the A2M_ class
			// uses after its EndPointID.
			packer.PackProtocolBase(Land, false);
			packer.PackArray(PatrolTeam);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			// Reads Land and then PatrolTeam, mirroring PackMembers; the false flag matches the
			// one passed when packing.
			Land = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
			PatrolTeam = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// As in the A2M_ class, Land's text is wrapped in "{...}," and depends on Land being
			// non-null.
			ret += "{" + Land.ToString() + "},";
			ret += ProtocolBase.ArrayToString(PatrolTeam) + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// Parses Land and then PatrolTeam in DefaultToString order; either failure returns
			// false at once.
			if (false == ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out Land))
			{
				return false;
			}

			if (false == ProtocolBase.ParseArray<DB_HERO_DATA>(ref p, out PatrolTeam))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>   客户端请求购买体力 (登录)     </summary>
	public class C2M_BuyAp : ProtocolBase
	{
		/// <summary>
		/// A String identifier, packed with Pack_string and written to text as is rather than in
		/// hex.
		/// </summary>
		public String login_id;
		public C2M_BuyAp()
		{
			ID = ProtocolID.C2M_BuyAp;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Only one field follows the inherited members, so the body of this message is just
			// the packed string.
			packer.Pack_string(login_id);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			// Must stay Get_string to match Pack_string; reading it with Get_int64 as the M2A_
			// classes do would misread the bytes.
			login_id = Unpacker.Get_string();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// Appended verbatim with a trailing comma; ParseString reads it back up to the next
			// separator.
			ret += login_id + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// A single string field, so a successful parse consumes one comma-terminated token.
			if (false == ProtocolBase.ParseString(ref p, ref login_id))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>   请求加载固定登录数据(Area服收到    M2A)  </summary>
	public class M2A_RequestLoginInLoadData : ProtocolBase
	{
		/// <summary>
		/// Both fields are 64-bit: login_id is signed and EndPointID is unsigned, and each is read
		/// back with the matching signed or unsigned getter.
		/// </summary>
		public Int64 login_id;
		public UInt64 EndPointID;

		public M2A_RequestLoginInLoadData()
		{
			ID = ProtocolID.M2A_RequestLoginInLoadData;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// login_id is written before EndPointID; A2M_RequestLoginInLoadData, the other class
			// carrying EndPointID, instead puts EndPointID first.
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			// Reads login_id and then EndPointID, the reverse of nothing else in this class, so
			// the order here must track PackMembers exactly.
			login_id = Unpacker.Get_int64();
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// Both are hex, e.g. login_id 16 and EndPointID 1 give "10,1,".
			ret += login_id.ToString("x") + ",";
			ret += EndPointID.ToString("x") + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// ParseLong for the signed login_id and ParseULong for the unsigned EndPointID,
			// matching the field types.
			if (false == ProtocolBase.ParseLong(ref p, ref login_id))
			{
				return false;
			}
			if (false == ProtocolBase.ParseULong(ref p, ref EndPointID))
			{
				return false;
			}
			return true;
		}

	}

	/// <summary>   客户端请求领取登录奖励     </summary>
	public class C2M_GetLoginGift : ProtocolBase
	{
		/// <summary>
		/// Same single String layout as C2M_BuyAp; only the constructor's ID tells the two messages
		/// apart.
		/// </summary>
		public String login_id;
		public C2M_GetLoginGift()
		{
			ID = ProtocolID.C2M_GetLoginGift;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// The body is only this string, identical in layout to C2M_BuyAp's body.
			packer.Pack_string(login_id);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// Written without conversion, so the text form is the string itself followed by a
			// comma.
			ret += login_id + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			if (false == ProtocolBase.ParseString(ref p, ref login_id))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>   玩家领取登录奖励回馈客户端     </summary>
	public class M2C_GetLoginGift : ProtocolBase
	{
		/// <summary>
		/// A signed 64-bit value packed with Pack_int64 and shown in hex in the text form.
		/// </summary>
		public Int64 lLastGetLoginGiftTime;//玩家最后一次领取登录奖励的时间
		public byte cLoginGiftCount;//玩家当前领取登录奖励的 累计次数
		public M2C_GetLoginGift()
		{
			ID = ProtocolID.M2C_GetLoginGift;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_int64(lLastGetLoginGiftTime);
			// The count is a single byte, so it holds 0 to 255 and is packed with Pack_byte.
			packer.Pack_byte(cLoginGiftCount);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			lLastGetLoginGiftTime = Unpacker.Get_int64();
			// Reads the Int64 and then the byte, the order PackMembers used.
			cLoginGiftCount = Unpacker.Get_byte();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			ret += lLastGetLoginGiftTime.ToString("x") + ",";
			// A byte prints as hex too: a count of 10 becomes "a,", and ParseByte is expected to
			// read it back from that form.
			ret += cLoginGiftCount.ToString("x") + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			if (false == ProtocolBase.ParseLong(ref p, ref lLastGetLoginGiftTime))
			{
				return false;
			}
			// Reads the count last, after the time, matching DefaultToString.
			if (false == ProtocolBase.ParseByte(ref p, ref cLoginGiftCount))
			{
				return false;
			}
			return true;
		}

	}

	/// <summary>   领取登录奖励 转发给Area     </summary>
	public class M2A_GetLoginGift : ProtocolBase
	{
		/// <summary>
		/// The same time and count fields as M2C_GetLoginGift, prefixed by an Int64 login_id.
		/// </summary>
		public Int64 login_id;
		public Int64 lLastGetLoginGiftTime;//玩家最后一次领取登录奖励的时间
		public byte cLoginGiftCount;//玩家当前领取登录奖励的 累计次数
		public M2A_GetLoginGift()
		{
			ID = ProtocolID.M2A_GetLoginGift;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// login_id goes ahead of the two fields shared with M2C_GetLoginGift, so those fields
			// sit at a later offset in this message.
			packer.Pack_int64(login_id);
			packer.Pack_int64(lLastGetLoginGiftTime);
			packer.Pack_byte(cLoginGiftCount);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			// Reads login_id first, then the time and count, mirroring PackMembers.
			login_id = Unpacker.Get_int64();
			lLastGetLoginGiftTime = Unpacker.Get_int64();
			cLoginGiftCount = Unpacker.Get_byte();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			ret += login_id.ToString("x") + ",";
			ret += lLastGetLoginGiftTime.ToString("x") + ",";
			// Example text for login_id 1, time 0 and count 3: "1,0,3,".
			ret += cLoginGiftCount.ToString("x") + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// The three Parse calls run in the order DefaultToString wrote the values; a failure
			// in any of them returns false.
			if (false == ProtocolBase.ParseLong(ref p, ref login_id))
			{
				return false;
			}
			if (false == ProtocolBase.ParseLong(ref p, ref lLastGetLoginGiftTime))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cLoginGiftCount))
			{
				return false;
			}
			return true;
		}

	}

	/// <summary> 请求玩家成就数据(Area服收到    M2A)  </summary>
	public class M2A_RequestAchievementData : ProtocolBase
	{
		/// <summary>
		/// Declared as long, which is the same type as Int64, so Pack_int64 and Get_int64 fit it.
		/// </summary>
		public long login_id;
		public UInt64 EndPointID;

		public M2A_RequestAchievementData()
		{
			ID = ProtocolID.M2A_RequestAchievementData;
		}

		/// <summary> 打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// login_id comes before EndPointID, the same layout as M2A_RequestLoginInLoadData.
			packer.Pack_int64(login_id);
			packer.Pack_uint64(EndPointID);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			EndPointID = Unpacker.Get_uint64();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// Both values are written as lowercase hex separated by commas.
			ret += login_id.ToString("x") + ",";
			ret += EndPointID.ToString("x") + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// The body mirrors M2A_RequestLoginInLoadData exactly, so only the ID written by
			// DefaultPack separates the two on the wire.
			if (false == ProtocolBase.ParseLong(ref p, ref login_id))
			{
				return false;
			}
			if (false == ProtocolBase.ParseULong(ref p, ref EndPointID))
			{
				return false;
			}

			return true;
		}

	}

	/// <summary>   客户端请求合成        </summary>
	public class C2M_ComposeItem : ProtocolBase
	{
		public UInt32 uComposeID;	//合成ID [类型(2)][合成ID(6)][物品类型(4)]
		public Int64[] lOblationID;	//主材料 祭品ID
		public String login_id;
		public C2M_ComposeItem()
		{
			ID = ProtocolID.C2M_ComposeItem;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Order is uComposeID, then the Int64 array, then the string login_id; UnpackMembers
			// reads the same three fields in the same order.
			packer.Pack_uint32(uComposeID);
			// A primitive Int64 array, read back with GetArray_int64 rather than the ProtocolBase
			// array getter.
			packer.PackArray(lOblationID);
			packer.Pack_string(login_id);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			uComposeID = Unpacker.Get_uint32();
			// The array getter is chosen by element type; it must pair with the packer's Int64
			// array encoding.
			lOblationID = Unpacker.GetArray_int64();
			login_id = Unpacker.Get_string();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			ret += uComposeID.ToString("x") + ",";
			// The array text comes from ProtocolBase.ArrayToString, and ParseArray consumes the
			// same format.
			ret += ProtocolBase.ArrayToString(lOblationID) + ",";
			ret += login_id + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			if (false == ProtocolBase.ParseUInt(ref p, ref uComposeID))
			{
				return false;
			}
			// No type argument is given, so the Int64 overload is picked from the type of
			// lOblationID.
			if (false == ProtocolBase.ParseArray(ref p, out lOblationID))
			{
				return false;
			}
			if (false == ProtocolBase.ParseString(ref p, ref login_id))
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>   请求加载固定登录数据 ( 应答    M2C ) </summary>
	public class A2M_RequestLoginInLoadData : ProtocolBase
	{
		/// <summary>
		/// EndPointID is the first field here, unlike the M2A_ classes, where it follows login_id.
		/// </summary>
		public UInt64 EndPointID;
		public UInt32 uLastStageID;
		public byte cFreeFindItemTimes;
		public Int64 lFullApTime;
		public byte cVIPFreeChangeSkillTimes;
		public Int32 nVIPUseApItemTimes;
		public byte cVIPFindItemFreeTimes;
		public byte cFreeChangeSkillTimes;
		public UInt32 uTotalPoints;
		public byte cPushTimes;
		public byte cTodayWeather;
		public Int64 lLastGetLoginGiftTime;//玩家最后一次领取登录奖励的时间
		public byte cLoginGiftCount;//玩家当前领取登录奖励的 累计次数
		public DB_GODHOUSE_DATA[] GodHouseDatas;

		public A2M_RequestLoginInLoadData()
		{
			ID = ProtocolID.A2M_RequestLoginInLoadData;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Thirteen scalar fields and then one array, in a fixed order of mixed widths;
			// UnpackMembers and both text methods repeat this order, so adding a field means
			// adding it in the same place in all four.
			packer.Pack_uint64(EndPointID);
			packer.Pack_uint32(uLastStageID);
			packer.Pack_byte(cFreeFindItemTimes);
			packer.Pack_int64(lFullApTime);
			packer.Pack_byte(cVIPFreeChangeSkillTimes);
			// The one signed 32-bit field in this group, packed with Pack_int32 between two bytes.
			packer.Pack_int32(nVIPUseApItemTimes);
			packer.Pack_byte(cVIPFindItemFreeTimes);
			packer.Pack_byte(cFreeChangeSkillTimes);
			packer.Pack_uint32(uTotalPoints);
			packer.Pack_byte(cPushTimes);
			packer.Pack_byte(cTodayWeather);
			packer.Pack_int64(lLastGetLoginGiftTime);
			packer.Pack_byte(cLoginGiftCount);
			packer.PackArray(GodHouseDatas);

		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			// Each getter must match the width of the packer call at the same position; swapping a
			// Get_byte and a Get_int32 would shift every later field.
			EndPointID = Unpacker.Get_uint64();
			uLastStageID = Unpacker.Get_uint32();
			cFreeFindItemTimes = Unpacker.Get_byte();
			lFullApTime = Unpacker.Get_int64();
			cVIPFreeChangeSkillTimes = Unpacker.Get_byte();
			nVIPUseApItemTimes = Unpacker.Get_int32();
			cVIPFindItemFreeTimes = Unpacker.Get_byte();
			cFreeChangeSkillTimes = Unpacker.Get_byte();
			uTotalPoints = Unpacker.Get_uint32();
			cPushTimes = Unpacker.Get_byte();
			cTodayWeather = Unpacker.Get_byte();
			lLastGetLoginGiftTime = Unpacker.Get_int64();
			cLoginGiftCount = Unpacker.Get_byte();
			// The array is read last, so whatever bytes remain after the scalars are taken as
			// DB_GODHOUSE_DATA entries.
			GodHouseDatas = Unpacker.GetArray_ProtocolBase<DB_GODHOUSE_DATA>();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// All thirteen scalars are written as hex, one per comma, before the array text.
			ret += EndPointID.ToString("x") + ",";
			ret += uLastStageID.ToString("x") + ",";
			ret += cFreeFindItemTimes.ToString("x") + ",";
			ret += lFullApTime.ToString("x") + ",";
			ret += cVIPFreeChangeSkillTimes.ToString("x") + ",";
			// For an Int32, hex uses two's complement, e.g. -1 is written as "ffffffff".
			ret += nVIPUseApItemTimes.ToString("x") + ",";
			ret += cVIPFindItemFreeTimes.ToString("x") + ",";
			ret += cFreeChangeSkillTimes.ToString("x") + ",";
			ret += uTotalPoints.ToString("x") + ",";
			ret += cPushTimes.ToString("x") + ",";
			ret += cTodayWeather.ToString("x") + ",";
			ret += lLastGetLoginGiftTime.ToString("x") + ",";
			ret += cLoginGiftCount.ToString("x") + ",";
			ret += ProtocolBase.ArrayToString(GodHouseDatas) + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// Parse calls follow DefaultToString one for one; ParseByte, ParseInt, ParseUInt,
			// ParseLong and ParseULong are picked to match each field's type.
			if (false == ProtocolBase.ParseULong(ref p, ref EndPointID))
			{
				return false;
			}
			if (false == ProtocolBase.ParseUInt(ref p, ref uLastStageID))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cFreeFindItemTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseLong(ref p, ref lFullApTime))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cVIPFreeChangeSkillTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseInt(ref p, ref nVIPUseApItemTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cVIPFindItemFreeTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cFreeChangeSkillTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseUInt(ref p, ref uTotalPoints))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cPushTimes))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cTodayWeather))
			{
				return false;
			}
			if (false == ProtocolBase.ParseLong(ref p, ref lLastGetLoginGiftTime))
			{
				return false;
			}
			if (false == ProtocolBase.ParseByte(ref p, ref cLoginGiftCount))
			{
				return false;
			}
			// The array is last in the text too, so it takes the remainder of p after the scalars.
			if (false == ProtocolBase.ParseArray<DB_GODHOUSE_DATA>(ref p, out GodHouseDatas))
			{
				return false;
			}
			return true;
		}

	}

	/// <summary>   合成结果      </summary>
	public class M2C_ComposeItem : ProtocolBase
	{
		/// <summary>
		/// Packed with Pack_boolean and printed as "1" or "0".
		/// </summary>
		public bool bSuccess;	//成功 失败
		public bool bBigSuccess;
		public DB_ITEM_DATA ComposeItemData;	//合成物品
		public Int64[] lOblationID;				//主材料已死

		public M2C_ComposeItem()
		{
			ID = ProtocolID.M2C_ComposeItem;
		}

		/// <summary> 	打包协议(packID为true时同时打包协议ID)    </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// 服务器发出去的 不需要ID
			if (packID)
			{
				packer.PackU32((UInt32)ID);
			}

			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Two booleans come first, then the nested item and then the Int64 array.
			packer.Pack_boolean(bSuccess);
			packer.Pack_boolean(bBigSuccess);
			packer.PackProtocolBase(ComposeItemData, false);
			packer.PackArray(lOblationID);
		}

		/// <summary>   解包协议(unpackID为true时同时解包协议ID)     </summary>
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
			bSuccess = Unpacker.Get_boolean();
			bBigSuccess = Unpacker.Get_boolean();
			// The nested item uses the false flag that PackMembers also used.
			ComposeItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
			lOblationID = Unpacker.GetArray_int64();
		}

		/// <summary>   从协议成员值转换为打印出来的字符(不打印包头)    </summary>
		public override string DefaultToString()
		{
			string ret = base.DefaultToString();

			if (ret != String.Empty)
			{
				ret = "{" + ret + "},";
			}
			// Booleans become "1" for true and "0" for false, e.g. success without the bBigSuccess
			// flag gives "1,0,".
			ret += (bSuccess ? "1" : "0") + ",";
			ret += (bBigSuccess ? "1" : "0") + ",";
			// Wrapped in braces like Land above; ComposeItemData must be set before this runs.
			ret += "{" + ComposeItemData.ToString() + "},";
			ret += ProtocolBase.ArrayToString(lOblationID) + ",";
			return ret;
		}

		/// <summary>   从字符解析出协议成员值,字符串的格式为DefaultToString转换出来的格式! </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == String.Empty)
				return true;

			// 分析出属于本协议自己的字段,这里不分析包头,包头包尾由动态类进行分析并分派
			if (p[0] == '{')
			{
				// 协议从第二个字符开始分析成员
				p = p.Substring(1);

				// 分析父类的成员
				if (false == base.DefaultParse(ref p))
					return false;

				// 找分界符,是否还有自己的包
				int pos = p.IndexOf("},");
				// 是,我们复制出来自己的那部分信息
				if (pos >= 0)
				{
					p = p.Substring(pos + 2);
				}
				// 否,让派生类去分析
			}

			// Reads the two booleans in the order they were written, before the nested item and
			// the array.
			if (false == ProtocolBase.ParseBool(ref p, ref bSuccess))
			{
				return false;
			}
			if (false == ProtocolBase.ParseBool(ref p, ref bBigSuccess))
			{
				return false;
			}
			// Assigns ComposeItemData through out, then the Int64 array is parsed from what
			// remains.
			if (false == ProtocolBase.ParseProtocol<DB_ITEM_DATA>(ref p, out ComposeItemData))
			{
				return false;
			}
			if (false == ProtocolBase.ParseArray(ref p, out lOblationID))
			{
				return false;
			}
			return true;
		}
	}
}
