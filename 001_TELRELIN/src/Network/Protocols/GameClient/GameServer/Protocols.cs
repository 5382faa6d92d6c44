/*
 * Defines the PvP message types, each with one binary layout and one text form. DefaultPack writes
 * an optional 32-bit ID, then calls PackMembers, which writes the base class fields and then this
 * class's fields in declaration order. DefaultUnpack and UnpackMembers read the same fields back
 * in the same order. DefaultToString and DefaultParse do the same for a comma-separated text form,
 * with numbers in lowercase hex and any base-class text wrapped in braces. The C2M_ and M2A_
 * classes of a group carry the same fields, except that login_id is a string in one and a long in
 * the other. The A2M_ and M2C_ classes share their payloads but derive from different base
 * classes.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	/// <summary>
	/// Holds one account's PvP row: the account key, a reward counter and two strings. All five
	/// overrides below handle these four fields in the same order: lAid, nPvpReward, pBattleList,
	/// pBattleWinLose.
	/// </summary>
	public class DB_PVP_DATA : ProtocolBase
	{

		public long	lAid;
		public int	nPvpReward;
		/// <summary>
		/// Starts as the empty string rather than null, so a freshly constructed instance can be
		/// packed or printed before any field is set.
		/// </summary>
		public string	pBattleList = string.Empty;
		public string	pBattleWinLose = string.Empty;

		public DB_PVP_DATA( ) 
		{
		
			ID = ProtocolID.DB_PVP_DATA;
		
		}
	
		/// <summary>
		/// Builds a fresh packer on every call, so Data is replaced rather than appended to. Call
		/// it with packID true when the receiver reads the ID first, and call DefaultUnpack with
		/// the same flag value; otherwise every later field is read four bytes off.
		/// </summary>
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			// The ID goes out as an unsigned 32-bit value, matching the GetU32 read in
			// DefaultUnpack.
			if (packID)
				packer.PackU32((uint)ID);
	
			// Everything after the optional ID comes from the virtual PackMembers, so the base
			// class fields and this class's fields share one buffer.
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		/// <summary>
		/// The write order here is the wire format. Reordering, adding or changing the width of a
		/// field requires the same change in UnpackMembers, or every field after it will be read
		/// wrongly.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer)
		{
			// Base class fields are written first, so they precede lAid on the wire; UnpackMembers
			// reads the base first for the same reason.
			base.PackMembers(ref packer);

			// Eight bytes, signed, read back by Get_int64.
			packer.Pack_int64(lAid);

			packer.Pack_int32(nPvpReward);

			packer.Pack_string(pBattleList);

			packer.Pack_string(pBattleWinLose);
		}

		/// <summary>
		/// Mirrors DefaultPack. The unpackID flag must match how the bytes were packed: reading an
		/// ID that was never written consumes the first four bytes of the base or lAid fields.
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			// The raw value is cast to ProtocolID without a range check, so the ID read from the
			// buffer replaces the one set in the constructor.
			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			// Records the unpacker's final Index, which lets a caller see where this message's
			// bytes ended within UnpackData.
			UnpackedIndex = Unpacker.Index;
		}

		/// <summary>
		/// Reads each field with the getter that matches its writer in PackMembers (int64, int32,
		/// string, string), in the same order.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();

			nPvpReward = Unpacker.Get_int32();

			pBattleList = Unpacker.Get_string();

			pBattleWinLose = Unpacker.Get_string();
		}

		/// <summary>
		/// Produces the text form that DefaultParse reads back. Each field is followed by a comma,
		/// including the last one. For lAid 4096, nPvpReward 10 and lists "a" and "b", with empty
		/// base text, the result is "1000,a,a,b,".
		/// </summary>
		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			// Base text appears only when it is non-empty, and then as "{...}," in front of the
			// fields. That leading brace is what DefaultParse checks for.
			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// The "x" format gives lowercase hex with no prefix. A negative long prints its
			// two's-complement form, so -1 becomes "ffffffffffffffff".
			pString = pString + lAid.ToString("x") + ",";

			pString = pString + nPvpReward.ToString("x") + ",";

			// Strings are appended as they are, without quoting or escaping.
			pString = pString + pBattleList + ",";

			pString = pString + pBattleWinLose + ",";

			return pString;
		}

		/// <summary>
		/// Reads the DefaultToString layout from p and advances p past what it consumed, so a
		/// caller can parse several messages from one string in sequence. It returns false at the
		/// first field that fails to parse, leaving the earlier fields already assigned.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			// An empty input counts as success and leaves every field at its current value.
			if ( p == string.Empty )
				return true;


			// A leading brace marks base-class text. The brace is stripped, the base parses what
			// follows, and then everything up to and including the first "}," is skipped.
			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				// When no "}," follows, p is left where the base parse put it, and field parsing
				// starts from there.
				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			// The parse order must match the order used in DefaultToString. ParseLong is paired
			// with the long field and ParseInt with the int field, mirroring the hex formatting of
			// each.
			if (!ParseLong(ref p, ref lAid))
				return false;

			if (!ParseInt(ref p, ref nPvpReward))
				return false;

			if (!ParseString(ref p, ref pBattleList))
				return false;

			if (!ParseString(ref p, ref pBattleWinLose))
				return false;

			return true;
		}
	}

	/// <summary>
	/// A single ranking entry for one account. Like DB_PVP_DATA, it mixes numeric fields with one
	/// string field, pName, which sits in the middle of the layout.
	/// </summary>
	public class DB_PVP_RANK : ProtocolBase
	{

		public long	lAid;
		public int	nRank;
		public string	pName = string.Empty;
		public int	nPvpPoint;

		public DB_PVP_RANK( ) 
		{
		
			ID = ProtocolID.DB_PVP_RANK;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_int64(lAid);

			// nRank and nPvpPoint are both 32-bit signed values; nRank comes before pName and
			// nPvpPoint after it, in every method.
			packer.Pack_int32(nRank);

			packer.Pack_string(pName);

			packer.Pack_int32(nPvpPoint);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			lAid = Unpacker.Get_int64();

			nRank = Unpacker.Get_int32();

			pName = Unpacker.Get_string();

			nPvpPoint = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// Example: lAid 255, nRank 10, pName "kim", nPvpPoint 1000 print as "ff,a,kim,3e8,".
			pString = pString + lAid.ToString("x") + ",";

			pString = pString + nRank.ToString("x") + ",";

			pString = pString + pName + ",";

			pString = pString + nPvpPoint.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseLong(ref p, ref lAid))
				return false;

			if (!ParseInt(ref p, ref nRank))
				return false;

			if (!ParseString(ref p, ref pName))
				return false;

			if (!ParseInt(ref p, ref nPvpPoint))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Carries a single string field. The packing and parsing follow the same scheme as above with
	/// just that one member.
	/// </summary>
	public class C2M_RequestPvpData : ProtocolBase
	{

		/// <summary>
		/// No initializer, unlike the string fields of the DB_ classes, so it stays null until it
		/// is assigned or unpacked.
		/// </summary>
		public string	login_id;

		public C2M_RequestPvpData( ) 
		{
		
			ID = ProtocolID.C2M_RequestPvpData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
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
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// A null login_id concatenates as an empty string, so the output becomes just "," with
			// the usual trailing comma.
			pString = pString + login_id + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseString(ref p, ref login_id))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Same request group as C2M_RequestPvpData, but login_id is a 64-bit number here. Four scalars
	/// are followed by three uint arrays.
	/// </summary>
	public class M2A_RequestPvpData : ProtocolBase
	{

		/// <summary>
		/// Packed with Pack_int64 and printed in hex, unlike the string login_id of the C2M_ class.
		/// </summary>
		public long	login_id;
		public ulong	EndPointID;
		public uint	godHouseLandID;
		public uint	godHouseLandLevel;
		/// <summary>
		/// The three arrays are unassigned until set or unpacked, and they are written and read one
		/// after another as independent arrays. The code here does not tie their lengths together.
		/// </summary>
		public uint[]	heroDataIds;
		public uint[]	heroLevels;
		public uint[]	heroNums;

		public M2A_RequestPvpData( ) 
		{
		
			ID = ProtocolID.M2A_RequestPvpData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_int64(login_id);

			packer.Pack_uint64(EndPointID);

			packer.Pack_uint32(godHouseLandID);

			packer.Pack_uint32(godHouseLandLevel);

			// The array order heroDataIds, heroLevels, heroNums must match the GetArray_uint32
			// calls and the ParseArray calls, because each array's bytes directly follow the
			// previous one's.
			packer.PackArray(heroDataIds);

			packer.PackArray(heroLevels);

			packer.PackArray(heroNums);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();

			EndPointID = Unpacker.Get_uint64();

			godHouseLandID = Unpacker.Get_uint32();

			godHouseLandLevel = Unpacker.Get_uint32();

			// Each array is read with the uint32 variant, matching the uint[] element type written
			// by PackArray.
			heroDataIds = Unpacker.GetArray_uint32();

			heroLevels = Unpacker.GetArray_uint32();

			heroNums = Unpacker.GetArray_uint32();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + login_id.ToString("x") + ",";

			pString = pString + EndPointID.ToString("x") + ",";

			pString = pString + godHouseLandID.ToString("x") + ",";

			pString = pString + godHouseLandLevel.ToString("x") + ",";

			// Arrays use ProtocolBase's ArrayToString, and each result is followed by a comma like
			// any scalar field.
			pString = pString + ArrayToString(heroDataIds) + ",";

			pString = pString + ArrayToString(heroLevels) + ",";

			pString = pString + ArrayToString(heroNums) + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseLong(ref p, ref login_id))
				return false;

			if (!ParseULong(ref p, ref EndPointID))
				return false;

			if (!ParseUInt(ref p, ref godHouseLandID))
				return false;

			if (!ParseUInt(ref p, ref godHouseLandLevel))
				return false;

			// ParseArray uses out parameters, so each array field is reassigned by the call
			// itself; the scalar parsers above take ref.
			if (!ParseArray(ref p, out heroDataIds))
				return false;

			if (!ParseArray(ref p, out heroLevels))
				return false;

			if (!ParseArray(ref p, out heroNums))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Reply carrying one DB_PVP_PLAYER record plus an array of them. It derives from
	/// ProtocolToClient, so whatever that base class packs comes before these two fields.
	/// </summary>
	public class A2M_RequestPvpData : ProtocolToClient
	{

		public DB_PVP_PLAYER	pvpPlayerDBData;
		public DB_PVP_PLAYER[]	pvpOppDBDatas;

		public A2M_RequestPvpData( ) 
		{
		
			ID = ProtocolID.A2M_RequestPvpData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			// Goes to ProtocolToClient's PackMembers rather than ProtocolBase's directly. That is
			// the only difference in layout from M2C_RequestPvpData.
			base.PackMembers(ref packer);

			// The nested record is written through PackProtocolBase with false. The same false
			// flag must be passed to GetProtocolBase in UnpackMembers so both sides agree on the
			// nested layout.
			packer.PackProtocolBase(pvpPlayerDBData, false);

			packer.PackArray(pvpOppDBDatas);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

			// The nested record type is fixed by the generic argument DB_PVP_PLAYER, so the bytes
			// must have been produced from that same type.
			pvpPlayerDBData = Unpacker.GetProtocolBase<DB_PVP_PLAYER>(false);

			// The array of records follows the single record immediately; swapping these two reads
			// would misread both.
			pvpOppDBDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_PLAYER>();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// The nested record's ToString output is wrapped in braces. Calling ToString requires
			// pvpPlayerDBData to be non-null; a null field throws NullReferenceException here.
			pString = pString + "{" + pvpPlayerDBData.ToString() + "},";

			pString = pString + ProtocolBase.ArrayToString(pvpOppDBDatas) + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseProtocol<DB_PVP_PLAYER>(ref p, out pvpPlayerDBData))
				return false;

			if (!ParseArray<DB_PVP_PLAYER>(ref p, out pvpOppDBDatas))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Same fields and formats as A2M_RequestPvpData, but built on ProtocolBase. The two types are
	/// not byte-compatible if ProtocolToClient adds fields of its own.
	/// </summary>
	public class M2C_RequestPvpData : ProtocolBase
	{

		public DB_PVP_PLAYER	pvpPlayerDBData;
		public DB_PVP_PLAYER[]	pvpOppDBDatas;

		public M2C_RequestPvpData( ) 
		{
		
			ID = ProtocolID.M2C_RequestPvpData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.PackProtocolBase(pvpPlayerDBData, false);

			packer.PackArray(pvpOppDBDatas);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

			pvpPlayerDBData = Unpacker.GetProtocolBase<DB_PVP_PLAYER>(false);

			pvpOppDBDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_PLAYER>();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// Like the A2M_ version, this needs pvpPlayerDBData to be set before the message is
			// printed.
			pString = pString + "{" + pvpPlayerDBData.ToString() + "},";

			pString = pString + ProtocolBase.ArrayToString(pvpOppDBDatas) + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseProtocol<DB_PVP_PLAYER>(ref p, out pvpPlayerDBData))
				return false;

			if (!ParseArray<DB_PVP_PLAYER>(ref p, out pvpOppDBDatas))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Adds a 64-bit Opplogin_id after the string login_id; the string is written and parsed first.
	/// </summary>
	public class C2M_RequestPvpBattleData : ProtocolBase
	{

		public string	login_id;
		/// <summary>
		/// Always handled as a signed 64-bit value: Pack_int64, Get_int64, hex text and ParseLong.
		/// </summary>
		public long	Opplogin_id;

		public C2M_RequestPvpBattleData( ) 
		{
		
			ID = ProtocolID.C2M_RequestPvpBattleData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_string(login_id);

			packer.Pack_int64(Opplogin_id);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();

			Opplogin_id = Unpacker.Get_int64();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + login_id + ",";

			pString = pString + Opplogin_id.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseString(ref p, ref login_id))
				return false;

			if (!ParseLong(ref p, ref Opplogin_id))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Both ids are 64-bit here, so the payload is a fixed 16 bytes after the base fields and
	/// optional ID.
	/// </summary>
	public class M2A_RequestPvpBattleData : ProtocolBase
	{

		public long	login_id;
		public long	Opplogin_id;

		public M2A_RequestPvpBattleData( ) 
		{
		
			ID = ProtocolID.M2A_RequestPvpBattleData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_int64(login_id);

			packer.Pack_int64(Opplogin_id);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();

			Opplogin_id = Unpacker.Get_int64();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// Example: login_id 26 and Opplogin_id 4096 print as "1a,1000,".
			pString = pString + login_id.ToString("x") + ",";

			pString = pString + Opplogin_id.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseLong(ref p, ref login_id))
				return false;

			if (!ParseLong(ref p, ref Opplogin_id))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Reply carrying a single DB_PVP_PLAYER and nothing else, on the ProtocolToClient base.
	/// </summary>
	public class A2M_RequestPvpBattleData : ProtocolToClient
	{

		public DB_PVP_PLAYER	pvpOppDBData;

		public A2M_RequestPvpBattleData( ) 
		{
		
			ID = ProtocolID.A2M_RequestPvpBattleData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			// Packed with false, matching the GetProtocolBase<DB_PVP_PLAYER>(false) read below.
			packer.PackProtocolBase(pvpOppDBData, false);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

			pvpOppDBData = Unpacker.GetProtocolBase<DB_PVP_PLAYER>(false);
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// Requires pvpOppDBData to be non-null, as with the other nested-record messages.
			pString = pString + "{" + pvpOppDBData.ToString() + "},";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			// The field is assigned through out, so it is replaced even when parsing fails
			// partway.
			if (!ParseProtocol<DB_PVP_PLAYER>(ref p, out pvpOppDBData))
				return false;

			return true;
		}
	}

	/// <summary>
	/// The ProtocolBase counterpart of A2M_RequestPvpBattleData, with the same single nested
	/// record.
	/// </summary>
	public class M2C_RequestPvpBattleData : ProtocolBase
	{

		public DB_PVP_PLAYER	pvpOppDBData;

		public M2C_RequestPvpBattleData( ) 
		{
		
			ID = ProtocolID.M2C_RequestPvpBattleData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.PackProtocolBase(pvpOppDBData, false);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

			pvpOppDBData = Unpacker.GetProtocolBase<DB_PVP_PLAYER>(false);
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + "{" + pvpOppDBData.ToString() + "},";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseProtocol<DB_PVP_PLAYER>(ref p, out pvpOppDBData))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Extends the battle request with a one-byte cRate that comes last on the wire and in the
	/// text.
	/// </summary>
	public class C2M_RequestPvpBattleResultData : ProtocolBase
	{

		public string	login_id;
		public long	Opplogin_id;
		/// <summary>
		/// One unsigned byte, so values are limited to 0 through 255. It is written with Pack_byte
		/// and read with Get_byte.
		/// </summary>
		public byte	cRate;

		public C2M_RequestPvpBattleResultData( ) 
		{
		
			ID = ProtocolID.C2M_RequestPvpBattleResultData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_string(login_id);

			packer.Pack_int64(Opplogin_id);

			// Writing cRate last means an older reader that expects only the string and the long
			// would stop one byte early; both sides must use this layout.
			packer.Pack_byte(cRate);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();

			Opplogin_id = Unpacker.Get_int64();

			cRate = Unpacker.Get_byte();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + login_id + ",";

			pString = pString + Opplogin_id.ToString("x") + ",";

			// For example, 200 prints as "c8", and ParseByte reads it back in the matching step of
			// DefaultParse.
			pString = pString + cRate.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseString(ref p, ref login_id))
				return false;

			if (!ParseLong(ref p, ref Opplogin_id))
				return false;

			// ParseByte must accept the hex text that ToString("x") produced for cRate.
			if (!ParseByte(ref p, ref cRate))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Same three fields as C2M_RequestPvpBattleResultData, with login_id widened to a long.
	/// </summary>
	public class M2A_RequestPvpBattleResultData : ProtocolBase
	{

		public long	login_id;
		public long	Opplogin_id;
		public byte	cRate;

		public M2A_RequestPvpBattleResultData( ) 
		{
		
			ID = ProtocolID.M2A_RequestPvpBattleResultData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			// Layout: 8 bytes for login_id, 8 for Opplogin_id and 1 for cRate, after any base
			// fields.
			packer.Pack_int64(login_id);

			packer.Pack_int64(Opplogin_id);

			packer.Pack_byte(cRate);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();

			Opplogin_id = Unpacker.Get_int64();

			cRate = Unpacker.Get_byte();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + login_id.ToString("x") + ",";

			pString = pString + Opplogin_id.ToString("x") + ",";

			pString = pString + cRate.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseLong(ref p, ref login_id))
				return false;

			if (!ParseLong(ref p, ref Opplogin_id))
				return false;

			if (!ParseByte(ref p, ref cRate))
				return false;

			return true;
		}
	}

	/// <summary>
	/// Reply with a single signed 32-bit gold value, on the ProtocolToClient base.
	/// </summary>
	public class A2M_RequestPvpBattleResultData : ProtocolToClient
	{

		/// <summary>
		/// Signed, so a negative amount survives packing and prints in two's-complement hex, for
		/// example -1 as "ffffffff".
		/// </summary>
		public int	gold;

		public A2M_RequestPvpBattleResultData( ) 
		{
		
			ID = ProtocolID.A2M_RequestPvpBattleResultData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			packer.Pack_int32(gold);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			gold = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			// Example: gold 1000 prints as "3e8,".
			pString = pString + gold.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseInt(ref p, ref gold))
				return false;

			return true;
		}
	}

	/// <summary>
	/// The ProtocolBase counterpart of A2M_RequestPvpBattleResultData, carrying the same gold
	/// field.
	/// </summary>
	public class M2C_RequestPvpBattleResultData : ProtocolBase
	{

		public int	gold;

		public M2C_RequestPvpBattleResultData( ) 
		{
		
			ID = ProtocolID.M2C_RequestPvpBattleResultData;
		
		}
	
		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
				packer.PackU32((uint)ID);
	
			PackMembers(ref packer);

			Data = packer.GetBuffer();		
		}


		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

			// The same Pack_int32 and Get_int32 pairing as the A2M_ class, so the payload after
			// the base fields is 4 bytes.
			packer.Pack_int32(gold);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
				ID = (ProtocolID)Unpacker.GetU32();

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			gold = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string pString = base.DefaultToString();

			if (pString != string.Empty)
				pString = "{" + pString + "},";

			pString = pString + gold.ToString("x") + ",";

			return pString;
		}

		public override bool DefaultParse(ref string p)
		{
			if ( p == string.Empty )
				return true;


			if( p[0] == '{' )
			{
				p = p.Substring(1);

				if( !base.DefaultParse(ref p) )
					return false;

				int endIndex = p.IndexOf("},");

				if (endIndex >= 0)
					p = p.Substring(endIndex + 2);
			}

			if (!ParseInt(ref p, ref gold))
				return false;

			return true;
		}
	}
}
