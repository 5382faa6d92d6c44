/*
 * Defines network message classes, each deriving from ProtocolBase, carrying a few public fields
 * and setting its own ProtocolID in the constructor. Each class has two paired codecs. In the
 * binary one, DefaultPack writes an optional 32-bit ID and then PackMembers, storing the bytes in
 * Data; DefaultUnpack reads that optional ID, then UnpackMembers, and records how far it read in
 * UnpackedIndex. In the text one, DefaultToString writes any base text in braces and then each
 * field followed by a comma, and DefaultParse reads that text back. Within each class all four
 * methods must keep the same field order, with base fields first.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer {
	/// <summary>
	/// Message holding a 64-bit login_id, a nested DB_HERO_DATA record and a one-byte cPushTime, in
	/// that order in both the binary and the text layout.
	/// </summary>
	public class M2A_PushItem : ProtocolBase {
		/// <summary>
		/// Unlike the string login_id in the request classes below, this one is a 64-bit integer
		/// packed with Pack_int64, so the two kinds of message cannot share code that reads this
		/// field.
		/// </summary>
		public long login_id;
		public DB_HERO_DATA FriendHeroData;
		public byte cPushTime;
		/// <summary>
		/// Setting ID here means DefaultPack writes the right tag without the caller having to set
		/// it.
		/// </summary>
		public M2A_PushItem() {
			ID = ProtocolID.M2A_PushItem;
		}
		/// <summary>
		/// A new packer is built on every call, so Data is replaced rather than appended to. With
		/// packID false the bytes hold only the body, and that body must then be read with
		/// DefaultUnpack and unpackID false.
		/// </summary>
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			// The tag has to come before the members because DefaultUnpack reads it first.
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// Base fields go first, and UnpackMembers reads in exactly this order. Reordering or
		/// adding a field here without the same change there shifts every later read.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_int64(login_id);
			// The false flag packs the nested record without its own ID, which matches the false
			// passed to GetProtocolBase when reading.
			packer.PackProtocolBase(FriendHeroData, false);
			packer.Pack_byte(cPushTime);
		}
		/// <summary>
		/// unpackID must match the packID used when packing. Reading an ID that was never written
		/// would take the first member's bytes as the tag and misalign everything after it.
		/// </summary>
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			// UnpackedIndex holds the position after the last member, so a caller can see how many
			// bytes of UnpackData this message used.
			UnpackedIndex = unpack.Index;
		}
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_int64();
			// The nested record is read here with the same type and the same no-ID flag used when
			// it was written.
			FriendHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
			cPushTime = Unpacker.Get_byte();
		}

		/// <summary>
		/// Base text, if any, is wrapped as {...}, and then each member is written followed by a
		/// comma. Numbers are written in lowercase hex, so login_id 255 and cPushTime 10 become
		/// "ff,a,".
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			// When the base class has no text of its own, no empty braces are written, and
			// DefaultParse then sees no leading brace.
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += login_id.ToString("x") + ",";
			// The nested record is written inside braces so its end can be found. If
			// FriendHeroData is null, this call throws.
			str += "{" + FriendHeroData.ToString() + "},";
			str += cPushTime.ToString("x") + ",";
			return str;
		}
		/// <summary>
		/// Reads a string made by DefaultToString, moving p past each field in turn. It returns
		/// false at the first field that fails, and any fields read before that keep their new
		/// values.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			// An empty string counts as success and leaves every field as it was.
			if(p == string.Empty) {
				return true;
			}
			// A leading brace marks base-class text. The brace is removed, the base class parses
			// its part, and then p skips past the first "}," to reach this class's own fields.
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				// If no "}," is found, p stays where the base parse left it.
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			// Fields are read in the order DefaultToString wrote them: login_id, the nested
			// record, then cPushTime.
			if(!ParseLong(ref p, ref login_id)) {
				return false;
			}
			if(!ParseProtocol(ref p, out FriendHeroData)) {
				return false;
			}
			if(!ParseByte(ref p, ref cPushTime)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Message holding cPushTime and two arrays: ItemDatas, made of nested records, and GetIDs,
	/// made of unsigned 32-bit values. Each array is written and read on its own, so nothing here
	/// links their lengths.
	/// </summary>
	public class M2C_PushEnd : ProtocolBase {
		public byte cPushTime;
		public DB_ITEM_DATA[] ItemDatas;
		public UInt32[] GetIDs;
		public M2C_PushEnd() {
			ID = ProtocolID.M2C_PushEnd;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The order is cPushTime, ItemDatas, GetIDs, and UnpackMembers must read them in that
		/// order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_byte(cPushTime);
			// PackArray is called with both element types, but reading uses a different getter for
			// each type, so changing an array's element type means changing its getter in
			// UnpackMembers.
			packer.PackArray(ItemDatas);
			packer.PackArray(GetIDs);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// Each array getter matches the element type of its field: nested records first, then
		/// 32-bit IDs.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			cPushTime = Unpacker.Get_byte();
			ItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			GetIDs = Unpacker.GetArray_uint32();
		}

		/// <summary>
		/// cPushTime 16 is written as "10,". Each array's text is followed by one comma that
		/// separates it from the next field.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += cPushTime.ToString("x") + ",";
			str += (ArrayToString(ItemDatas)) + ",";
			str += (ArrayToString(GetIDs)) + ",";
			return str;
		}
		/// <summary>
		/// Parsing follows the same pattern as M2A_PushItem, with a byte and then two arrays.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseByte(ref p, ref cPushTime)) {
				return false;
			}
			// The out parameter means ItemDatas is always assigned by this call, even when it
			// returns false.
			if(!ParseArray(ref p, out ItemDatas)) {
				return false;
			}
			if(!ParseArray(ref p, out GetIDs)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Message wrapping one DB_ADVANTUREAP_DATA record. After the base fields, its body holds only
	/// that record, packed without an ID.
	/// </summary>
	public class M2C_RecoverAdvantureAP : ProtocolBase {
		public DB_ADVANTUREAP_DATA Advanture;
		public M2C_RecoverAdvantureAP() {
			ID = ProtocolID.M2C_RecoverAdvantureAP;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The nested record is written with the no-ID flag, so its bytes follow the base fields
		/// directly.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.PackProtocolBase(Advanture, false);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// Reading uses the same record type and the same no-ID flag as PackMembers; a mismatch
		/// would misread the body.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			Advanture = Unpacker.GetProtocolBase<DB_ADVANTUREAP_DATA>(false);
		}

		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			// If Advanture is null, this line throws, so the record must be set before the message
			// is turned into text.
			str += "{" + Advanture.ToString() + "},";
			return str;
		}
		/// <summary>
		/// After any base text is skipped, the only field left is the nested record.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			// Because Advanture is an out parameter, it is assigned by this call whether or not
			// parsing succeeds.
			if(!ParseProtocol(ref p, out Advanture)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Combines the single record of M2C_RecoverAdvantureAP with the two arrays of M2C_PushEnd, in
	/// the order record, ItemDatas, GetIDs.
	/// </summary>
	public class M2C_GetAdvantureItem : ProtocolBase {
		public DB_ADVANTUREAP_DATA Advanture;
		public DB_ITEM_DATA[] ItemDatas;
		public UInt32[] GetIDs;
		public M2C_GetAdvantureItem() {
			ID = ProtocolID.M2C_GetAdvantureItem;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The record comes before both arrays, and UnpackMembers must keep that order.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.PackProtocolBase(Advanture, false);
			packer.PackArray(ItemDatas);
			packer.PackArray(GetIDs);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// Same read order as PackMembers: the no-ID record first, then the records array, then the
		/// 32-bit IDs array.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			Advanture = Unpacker.GetProtocolBase<DB_ADVANTUREAP_DATA>(false);
			ItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			GetIDs = Unpacker.GetArray_uint32();
		}

		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			// The record text is wrapped in braces and the two arrays follow it, each with a
			// trailing comma.
			str += "{" + Advanture.ToString() + "},";
			str += (ArrayToString(ItemDatas)) + ",";
			str += (ArrayToString(GetIDs)) + ",";
			return str;
		}
		/// <summary>
		/// Fields are parsed in the same order as they are written: record, then ItemDatas, then
		/// GetIDs.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseProtocol(ref p, out Advanture)) {
				return false;
			}
			if(!ParseArray(ref p, out ItemDatas)) {
				return false;
			}
			if(!ParseArray(ref p, out GetIDs)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Request holding a 32-bit uGodHouseID and a string login_id. C2M_SelectLand, C2M_LvupGod and
	/// C2M_LvUpLand have the same fields and layout and differ only in the ID set in their
	/// constructors, so a body packed without its tag cannot tell them apart.
	/// </summary>
	public class C2M_SelectGod : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public C2M_SelectGod() {
			ID = ProtocolID.C2M_SelectGod;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The fixed-size ID is written before the string, and Get_string reads the string back
		/// from the same position.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
		}

		/// <summary>
		/// uGodHouseID 4096 is written as "1000,". login_id is written as it is, and a null
		/// login_id becomes an empty string when concatenated.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			return str;
		}
		/// <summary>
		/// After any base text, the hex ID is parsed first and then the string, matching
		/// DefaultToString.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Same layout as C2M_SelectGod; only the ProtocolID set in the constructor is different.
	/// </summary>
	public class C2M_SelectLand : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public C2M_SelectLand() {
			ID = ProtocolID.C2M_SelectLand;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// uGodHouseID is followed by login_id, the same as in the other select and level-up
		/// requests.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// The read order matches PackMembers: the 32-bit ID, then the string.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
		}

		/// <summary>
		/// Writes the same text form as C2M_SelectGod, for example "1000,abc," when uGodHouseID is
		/// 4096 and login_id is abc.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			return str;
		}
		/// <summary>
		/// An empty string returns true and leaves both fields unchanged.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Adds isBuyByPointOrGold to the C2M_SelectGod layout, packed last as a boolean. C2M_BuyLand
	/// repeats this layout under its own ID.
	/// </summary>
	public class C2M_BuyGod : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public bool isBuyByPointOrGold;
		public C2M_BuyGod() {
			ID = ProtocolID.C2M_BuyGod;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The boolean is written after the string, so adding a field between them would change
		/// where the flag is read.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
			packer.Pack_boolean(isBuyByPointOrGold);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// The flag is read last, matching where PackMembers wrote it.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
			isBuyByPointOrGold = Unpacker.Get_boolean();
		}

		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			// The flag is written as the digit 1 or 0 rather than True or False, for example
			// "1000,abc,1,", and DefaultParse reads it back at this position.
			str += isBuyByPointOrGold ? "1," : "0,";
			return str;
		}
		/// <summary>
		/// Parse order is ID, string, flag, and the method stops with false at the first field that
		/// fails.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			if(!ParseBool(ref p, ref isBuyByPointOrGold)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Same fields and layout as C2M_BuyGod; only the constructor's ProtocolID is different.
	/// </summary>
	public class C2M_BuyLand : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public bool isBuyByPointOrGold;
		public C2M_BuyLand() {
			ID = ProtocolID.C2M_BuyLand;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// Order is uGodHouseID, login_id, then the purchase flag, the same as C2M_BuyGod.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
			packer.Pack_boolean(isBuyByPointOrGold);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// Reads back in the order PackMembers wrote: ID, string, flag.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
			isBuyByPointOrGold = Unpacker.Get_boolean();
		}

		/// <summary>
		/// The flag is written as 1 or 0, the same as in C2M_BuyGod.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			str += isBuyByPointOrGold ? "1," : "0,";
			return str;
		}
		/// <summary>
		/// Parsing stops with false at the first field that fails. Fields parsed before that keep
		/// their new values.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			if(!ParseBool(ref p, ref isBuyByPointOrGold)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Same two-field layout as C2M_SelectGod, sent under its own ProtocolID.
	/// </summary>
	public class C2M_LvupGod : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public C2M_LvupGod() {
			ID = ProtocolID.C2M_LvupGod;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The 32-bit ID comes first and then login_id, matching UnpackMembers.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// The read order mirrors PackMembers.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
		}

		/// <summary>
		/// The ID is written in hex, followed by login_id as it is.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			return str;
		}
		/// <summary>
		/// If p starts with a brace, the base text is handled first. Then the ID and string are
		/// read in the order they were written.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Same layout as C2M_LvupGod under a different ProtocolID.
	/// </summary>
	public class C2M_LvUpLand : ProtocolBase {
		public UInt32 uGodHouseID;
		public string login_id;
		public C2M_LvUpLand() {
			ID = ProtocolID.C2M_LvUpLand;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// The field order must match UnpackMembers and DefaultParse in this class.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.Pack_uint32(uGodHouseID);
			packer.Pack_string(login_id);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// Reads the 32-bit ID and then the string.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			uGodHouseID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
		}

		/// <summary>
		/// Text form is the hex ID and login_id, each followed by a comma.
		/// </summary>
		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			str += uGodHouseID.ToString("x") + ",";
			str += login_id + ",";
			return str;
		}
		/// <summary>
		/// An empty p counts as success and leaves both fields unchanged.
		/// </summary>
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseUInt(ref p, ref uGodHouseID)) {
				return false;
			}
			if(!ParseString(ref p, ref login_id)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Reply holding one DB_GODHOUSE_DATA record packed without an ID. M2C_BuyLand shares this
	/// layout.
	/// </summary>
	public class M2C_BuyGod : ProtocolBase {
		public DB_GODHOUSE_DATA GodHouseData;
		public M2C_BuyGod() {
			ID = ProtocolID.M2C_BuyGod;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// Only the nested record follows the base fields, written with the no-ID flag.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.PackProtocolBase(GodHouseData, false);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// The nested record is read back with the same type and flag used when packing.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			GodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
		}

		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			// GodHouseData must not be null here, or ToString throws.
			str += "{" + GodHouseData.ToString() + "},";
			return str;
		}
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			// The out parameter assigns GodHouseData on every call, whatever the result.
			if(!ParseProtocol(ref p, out GodHouseData)) {
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Same single-record body as M2C_BuyGod; only the ProtocolID is different.
	/// </summary>
	public class M2C_BuyLand : ProtocolBase {
		public DB_GODHOUSE_DATA GodHouseData;
		public M2C_BuyLand() {
			ID = ProtocolID.M2C_BuyLand;
		}
		public override void DefaultPack(bool packID) {
			BinaryPacker packer = new BinaryPacker();
			if(packID) {
				packer.PackU32((uint)ID);
			}
			PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		/// <summary>
		/// As in M2C_BuyGod, the record is packed inline without its own tag.
		/// </summary>
		public override void PackMembers(ref BinaryPacker packer) {
			base.PackMembers(ref packer);
			packer.PackProtocolBase(GodHouseData, false);
		}
		public override void DefaultUnpack(byte[] UnpackData, bool unpackID) {
			BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
			if(unpackID) {
				ID = (ProtocolID)unpack.GetU32();
			}
			UnpackMembers(ref unpack);
			UnpackedIndex = unpack.Index;
		}
		/// <summary>
		/// The read mirrors PackMembers: the base fields, then the nested record.
		/// </summary>
		public override void UnpackMembers(ref BinaryUnpacker Unpacker) {
			base.UnpackMembers(ref Unpacker);
			GodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
		}

		public override string DefaultToString() {
			string str = base.DefaultToString();
			if(str != string.Empty) {
				str = "{" + str + "},";
			}

			// If GodHouseData is null, this line throws.
			str += "{" + GodHouseData.ToString() + "},";
			return str;
		}
		public override bool DefaultParse(ref string p) {
			if(p == string.Empty) {
				return true;
			}
			if(p[0] == '{') {
				p = p.Substring(1);
				if(!base.DefaultParse(ref p)) {
					return false;
				}
				int lastFlag = p.IndexOf("},");
				if(lastFlag >= 0) {
					p = p.Substring(lastFlag + 2);
				}
			}
			if(!ParseProtocol(ref p, out GodHouseData)) {
				return false;
			}
			return true;
		}
	}
    /// <summary>
    /// Request holding a 64-bit lItemID and a string login_id, in that order both on the wire and
    /// in text.
    /// </summary>
    public class C2M_UseItem : ProtocolBase
    {
        public long lItemID;
        public string login_id;

        public C2M_UseItem()
        {
            ID = ProtocolID.C2M_UseItem;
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

        /// <summary>
        /// The 64-bit ID is packed before the string, and UnpackMembers reads them in that order.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(lItemID);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpack.GetU32();
            }
            UnpackMembers(ref unpack);
            UnpackedIndex = unpack.Index;
        }

        /// <summary>
        /// Get_int64 pairs with Pack_int64 and Get_string with Pack_string, in the same order.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            lItemID = Unpacker.Get_int64();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
            {
                str = "{" + str + "},";
            }

            // lItemID is written in hex, so 4096 becomes "1000,". A negative ID is written as its
            // two's-complement hex, so -1 becomes "ffffffffffffffff,".
            str += lItemID.ToString("x") + ",";
            str += login_id + ",";
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                return true;
            }
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int lastFlag = p.IndexOf("},");
                if (lastFlag >= 0)
                {
                    p = p.Substring(lastFlag + 2);
                }
            }
            // The ID text is parsed with ParseLong before the string, matching the order written.
            if (!ParseLong(ref p, ref lItemID))
            {
                return false;
            }
            if (!ParseString(ref p, ref login_id))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Request whose body after the base fields is only login_id.
    /// </summary>
    public class C2M_UpdateFriendData : ProtocolBase
    {
        public string login_id;

        public C2M_UpdateFriendData()
        {
            ID = ProtocolID.C2M_UpdateFriendData;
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

        /// <summary>
        /// With a single field, the body after the base fields is just one packed string.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpack.GetU32();
            }
            UnpackMembers(ref unpack);
            UnpackedIndex = unpack.Index;
        }

        /// <summary>
        /// The one string is read back from the same position where it was written.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
            {
                str = "{" + str + "},";
            }

            // A null login_id is written as an empty field followed by a comma.
            str += login_id + ",";
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                return true;
            }
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int lastFlag = p.IndexOf("},");
                if (lastFlag >= 0)
                {
                    p = p.Substring(lastFlag + 2);
                }
            }
            // The only field of this class is read after any base text has been skipped.
            if (!ParseString(ref p, ref login_id))
            {
                return false;
            }
            return true;
        }
    }
     /// <summary>
     /// Same layout as C2M_UseItem, with lRuneID in place of lItemID; only the constructor's ID
     /// tells the two apart.
     /// </summary>
     public class C2M_UnloadRune : ProtocolBase
    {
         public long lRuneID;
         public string login_id;

        public C2M_UnloadRune()
        {
            ID = ProtocolID.C2M_UnloadRune;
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

        /// <summary>
        /// The 64-bit lRuneID is followed by login_id, the same as C2M_UseItem.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(lRuneID);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpack = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpack.GetU32();
            }
            UnpackMembers(ref unpack);
            UnpackedIndex = unpack.Index;
        }

        /// <summary>
        /// The read order matches PackMembers: the int64 and then the string.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            lRuneID = Unpacker.Get_int64();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty)
            {
                str = "{" + str + "},";
            }

            // lRuneID is written in hex, so 255 becomes "ff,".
            str += lRuneID.ToString("x") + ",";
            str += login_id + ",";
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                return true;
            }
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int lastFlag = p.IndexOf("},");
                if (lastFlag >= 0)
                {
                    p = p.Substring(lastFlag + 2);
                }
            }
            // The rune ID is parsed before the string, matching DefaultToString.
            if (!ParseLong(ref p, ref lRuneID))
            {
                return false;
            }
            if (!ParseString(ref p, ref login_id))
            {
                return false;
            }
            return true;
        }
    }
}
