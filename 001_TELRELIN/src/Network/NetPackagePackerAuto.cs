/*
 * Defines message and record types that each carry a fixed list of fields and can turn them into a
 * binary buffer or a comma-separated hex text, and read them back. Every type follows the same
 * path: DefaultPack makes a BinaryPacker, optionally writes the ProtocolID first, then calls
 * PackMembers, which lets the base class write its part before the type's own fields.
 * DefaultUnpack reads back in that same order and stores the reader position in UnpackedIndex.
 * DefaultToString and DefaultParse do the same for text, wrapping any non-empty base text in
 * braces. Several messages embed the record types declared further down, so changing a record's
 * field order changes every message that carries it.
 */
using System;

namespace TELRELIN.Network
{
	namespace Protocols
	{
		namespace GameClient
		{
			namespace GameServer
			{
				/// <summary>
				/// Message with two fields: an int64 value followed by a string, in that order on
				/// the wire and in text.
				/// </summary>
				public class C2M_UnloadEquip : ProtocolBase
				{
					public long lEquipID;

					public string login_id;

					/// <summary>
					/// Setting ID here is what makes DefaultPack(true) write the matching
					/// ProtocolID header; a receiver that unpacks with unpackID true overwrites it
					/// with whatever header the buffer holds.
					/// </summary>
					public C2M_UnloadEquip()
					{
						this.ID = ProtocolID.C2M_UnloadEquip;
					}

					/// <summary>
					/// With packID false the buffer starts directly at the member data, so whoever
					/// reads it must call DefaultUnpack with unpackID false as well. Otherwise the
					/// header and the fields are read out of step.
					/// </summary>
					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						// Data is replaced by the new buffer on every call, so a second call with
						// a different packID yields a buffer with or without the header, not both.
						this.Data = binaryPacker.GetBuffer();
					}

					/// <summary>
					/// The order of the calls here is the wire layout. Base members come first,
					/// then lEquipID, then login_id, and UnpackMembers must read them in exactly
					/// this sequence.
					/// </summary>
					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						packer.Pack_int64(this.lEquipID);
						packer.Pack_string(this.login_id);
					}

					/// <summary>
					/// unpackID must match the packID used when the buffer was built. If the header
					/// was not written but is read here, the start of lEquipID's data is taken as
					/// the ID and every later field shifts.
					/// </summary>
					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						// After UnpackMembers the unpacker's Index sits just past the last field
						// read; keeping it lets the caller see where this message's data ended
						// within UnpackData.
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					/// <summary>
					/// Mirrors PackMembers field for field; adding a field means adding it at the
					/// same position in both methods.
					/// </summary>
					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.lEquipID = Unpacker.Get_int64();
						this.login_id = Unpacker.Get_string();
					}

					/// <summary>
					/// Example: with an empty base string, lEquipID 255 and login_id "abc" this
					/// returns "ff,abc,". If the base returns "q", the result becomes
					/// "{q},ff,abc,".
					/// </summary>
					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// The "x" format gives lower-case hex with no prefix; a negative long
						// prints as its two's complement, so -1 becomes sixteen f characters.
						text = text + this.lEquipID.ToString("x") + ",";
						text = text + this.login_id + ",";
						return text;
					}

					/// <summary>
					/// Reads fields from the front of p and leaves p pointing at whatever follows.
					/// An empty p returns true at once and leaves every field with the value it
					/// had.
					/// </summary>
					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							// A leading brace marks the base section that DefaultToString wraps in
							// braces, so the base class parses it before this type's own fields.
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								// Drops everything up to and including the first "}," still in p.
								// Example: "{q},ff,abc," becomes "q},ff,abc," after the brace is
								// removed; once the base has parsed, this step leaves "ff,abc,".
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// The chain stops at the first field that fails to parse and returns
							// false. No field parsed before the failure is restored.
							if (!ProtocolBase.ParseLong(ref p, ref this.lEquipID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseString(ref p, ref this.login_id))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message carrying a single nested DB_RUNE_DATA record, packed inline after the
				/// base members.
				/// </summary>
				public class M2C_UnloadRune : ProtocolBase
				{
					public DB_RUNE_DATA RuneData;

					public M2C_UnloadRune()
					{
						this.ID = ProtocolID.M2C_UnloadRune;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// The false passed here has to agree with the false that UnpackMembers
						// passes to GetProtocolBase, because both sides must lay out the nested
						// record the same way.
						packer.PackProtocolBase(this.RuneData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Creates the nested record from the unpacker's current position, so it
						// picks up right where the base members stopped.
						this.RuneData = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// RuneData must be non-null here, because ToString is called on it
						// directly. The nested text is wrapped in its own braces followed by a
						// comma.
						text = text + "{" + this.RuneData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// ParseProtocol assigns RuneData through an out parameter, so the
							// field is written by this call whatever earlier value it held.
							if (!ProtocolBase.ParseProtocol<DB_RUNE_DATA>(ref p, out this.RuneData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message carrying one nested DB_ITEM_DATA record, laid out the same way as the
				/// rune message above but with the item type.
				/// </summary>
				public class M2C_UnloadEquip : ProtocolBase
				{
					public DB_ITEM_DATA EquipData;

					public M2C_UnloadEquip()
					{
						this.ID = ProtocolID.M2C_UnloadEquip;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Uses the same false layout flag as the matching GetProtocolBase call in
						// UnpackMembers.
						packer.PackProtocolBase(this.EquipData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.EquipData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// EquipData must be non-null when this runs, since its ToString is called
						// without a check.
						text = text + "{" + this.EquipData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Parses the nested item record in place of the whole field list, as
							// the only member after the optional base section.
							if (!ProtocolBase.ParseProtocol<DB_ITEM_DATA>(ref p, out this.EquipData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Request with three fields in a fixed order: a 32-bit stage value, a string
				/// array, then a string.
				/// </summary>
				public class C2M_CanOnBattleCheck : ProtocolBase
				{
					public uint uStageID;

					public string[] pInviteIDs;

					public string login_id;

					public C2M_CanOnBattleCheck()
					{
						this.ID = ProtocolID.C2M_CanOnBattleCheck;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						packer.Pack_uint32(this.uStageID);
						// The array sits between the two scalar fields, so it must be read back by
						// GetArray_string at the same position before login_id.
						packer.PackArray(this.pInviteIDs);
						packer.Pack_string(this.login_id);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.uStageID = Unpacker.Get_uint32();
						// Reading login_id before the array would take array data as the string;
						// the order here matches PackMembers.
						this.pInviteIDs = Unpacker.GetArray_string();
						this.login_id = Unpacker.Get_string();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						text = text + this.uStageID.ToString("x") + ",";
						// ArrayToString produces the array's text as one item, followed by the
						// comma that separates it from login_id.
						text = text + ProtocolBase.ArrayToString(this.pInviteIDs) + ",";
						text = text + this.login_id + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Parsing follows the ToString order: stage, array, then login_id. A
							// failure at any step returns false and stops.
							if (!ProtocolBase.ParseUInt(ref p, ref this.uStageID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseArray(ref p, out this.pInviteIDs))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseString(ref p, ref this.login_id))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Reply that repeats the request's first two fields, the stage value and the
				/// string array, but carries no login_id.
				/// </summary>
				public class M2C_CanOnBattleCheck : ProtocolBase
				{
					public uint uStageID;

					public string[] InviteID;

					public M2C_CanOnBattleCheck()
					{
						this.ID = ProtocolID.M2C_CanOnBattleCheck;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						packer.Pack_uint32(this.uStageID);
						// Only two members follow the base ones, so a buffer packed by the request
						// type would leave the trailing login_id unread here.
						packer.PackArray(this.InviteID);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.uStageID = Unpacker.Get_uint32();
						this.InviteID = Unpacker.GetArray_string();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						text = text + this.uStageID.ToString("x") + ",";
						// Example: uStageID 26 with an empty base gives "1a," followed by the
						// array text and a comma.
						text = text + ProtocolBase.ArrayToString(this.InviteID) + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// The same parse chain as the request minus the final string step.
							if (!ProtocolBase.ParseUInt(ref p, ref this.uStageID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseArray(ref p, out this.InviteID))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message whose only member is an array of FriendHeroData records.
				/// </summary>
				public class M2C_UpdateFriendData : ProtocolBase
				{
					public FriendHeroData[] FriendDatas;

					public M2C_UpdateFriendData()
					{
						this.ID = ProtocolID.M2C_UpdateFriendData;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// The whole array is written in one call after the base members.
						packer.PackArray(this.FriendDatas);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// The generic call decides the element type, so it has to name the same
						// record type that PackMembers wrote.
						this.FriendDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// The array text becomes one comma-terminated item.
						text = text + ProtocolBase.ArrayToString(this.FriendDatas) + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// The generic argument tells ParseArray which record type to build for
							// each element.
							if (!ProtocolBase.ParseArray<FriendHeroData>(ref p, out this.FriendDatas))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message with a byte value, a uint array and an array of item records, in that
				/// order.
				/// </summary>
				public class M2C_UseItem : ProtocolBase
				{
					/// <summary>
					/// The members have the implicit values 0 to 3 and are backed by a byte, the
					/// same width as cGetType. cGetType itself stays a plain byte, so it needs a
					/// cast to compare with these, and it can hold values outside this range.
					/// </summary>
					public enum UseItemGetType : byte
					{
						SHOWGETITEM,
						SHOWGETHERO,
						SHOWGETRUNE,
						SHOWNONE
					}

					public byte cGetType;

					/// <summary>
					/// IDs starts as an empty array while TotalChangeItemData starts as null, so a
					/// fresh instance packs an empty uint array but nothing set for the item array.
					/// </summary>
					public uint[] IDs = new uint[0];

					public DB_ITEM_DATA[] TotalChangeItemData;

					public M2C_UseItem()
					{
						this.ID = ProtocolID.M2C_UseItem;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Wire order is the byte, then the uint array, then the item array;
						// UnpackMembers reads these three in the same sequence.
						packer.Pack_byte(this.cGetType);
						packer.PackArray(this.IDs);
						packer.PackArray(this.TotalChangeItemData);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.cGetType = Unpacker.Get_byte();
						// Replaces the initial empty IDs array with whatever the buffer holds.
						this.IDs = Unpacker.GetArray_uint32();
						this.TotalChangeItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Example: cGetType 3 prints "3" and 10 prints "a"; the two arrays then
						// follow as one item each.
						text = text + this.cGetType.ToString("x") + ",";
						text = text + ProtocolBase.ArrayToString(this.IDs) + ",";
						text = text + ProtocolBase.ArrayToString(this.TotalChangeItemData) + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// ParseByte fills cGetType first. The two arrays are then parsed in
							// order, the item array through its generic element type.
							if (!ProtocolBase.ParseByte(ref p, ref this.cGetType))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseArray(ref p, out this.IDs))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseArray<DB_ITEM_DATA>(ref p, out this.TotalChangeItemData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message carrying one DB_GODHOUSE_DATA record. Its fields match M2C_LvUpLand
				/// exactly, so only the ID set in the constructor tells the two apart.
				/// </summary>
				public class M2C_LvupGod : ProtocolBase
				{
					public DB_GODHOUSE_DATA GodHouseData;

					public M2C_LvupGod()
					{
						this.ID = ProtocolID.M2C_LvupGod;
					}

					/// <summary>
					/// Because this type and M2C_LvUpLand share the same member layout, a buffer
					/// packed with packID false cannot show which of the two it came from.
					/// </summary>
					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// The nested record is written with the false layout flag that
						// UnpackMembers also uses.
						packer.PackProtocolBase(this.GodHouseData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.GodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// GodHouseData must be non-null, as its ToString is called directly.
						text = text + "{" + this.GodHouseData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Parses the nested record from the text left after the optional base
							// section.
							if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.GodHouseData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Same layout as M2C_LvupGod: one nested DB_GODHOUSE_DATA under a different
				/// ProtocolID.
				/// </summary>
				public class M2C_LvUpLand : ProtocolBase
				{
					public DB_GODHOUSE_DATA GodHouseData;

					public M2C_LvUpLand()
					{
						this.ID = ProtocolID.M2C_LvUpLand;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Writes the nested record with the same false flag used on the reading
						// side.
						packer.PackProtocolBase(this.GodHouseData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						this.GodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Wraps the nested record's text in braces and adds a comma, exactly as
						// M2C_LvupGod does.
						text = text + "{" + this.GodHouseData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Fills GodHouseData through the out parameter.
							if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.GodHouseData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Message carrying two DB_GODHOUSE_DATA records, NewGodHouseData first and
				/// OldGodHouseData second.
				/// </summary>
				public class M2C_SelectGod : ProtocolBase
				{
					public DB_GODHOUSE_DATA NewGodHouseData;

					public DB_GODHOUSE_DATA OldGodHouseData;

					public M2C_SelectGod()
					{
						this.ID = ProtocolID.M2C_SelectGod;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Both members have the same type, so if this order and the order in
						// UnpackMembers drifted apart, the two values would be swapped silently
						// instead of failing.
						packer.PackProtocolBase(this.NewGodHouseData, false);
						packer.PackProtocolBase(this.OldGodHouseData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Reads the new record first, then the old one, matching PackMembers.
						this.NewGodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
						this.OldGodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Both records must be non-null. Each is emitted as its own braced,
						// comma-terminated item in new-then-old order.
						text = text + "{" + this.NewGodHouseData.ToString() + "},";
						text = text + "{" + this.OldGodHouseData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// The second ParseProtocol runs only if the first succeeded, so a
							// failure on the new record leaves OldGodHouseData untouched.
							if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.NewGodHouseData))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.OldGodHouseData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Same two-record layout as M2C_SelectGod under its own ProtocolID; only the
				/// header separates the two on the wire.
				/// </summary>
				public class M2C_SelectLand : ProtocolBase
				{
					public DB_GODHOUSE_DATA NewGodHouseData;

					public DB_GODHOUSE_DATA OldGodHouseData;

					public M2C_SelectLand()
					{
						this.ID = ProtocolID.M2C_SelectLand;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// New before old, the same order UnpackMembers uses; swapping one side
						// would exchange the values with no error.
						packer.PackProtocolBase(this.NewGodHouseData, false);
						packer.PackProtocolBase(this.OldGodHouseData, false);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Same read order as PackMembers.
						this.NewGodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
						this.OldGodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Requires both records to be non-null before formatting.
						text = text + "{" + this.NewGodHouseData.ToString() + "},";
						text = text + "{" + this.OldGodHouseData.ToString() + "},";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Parses the new record, then the old one, stopping at the first
							// failure.
							if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.NewGodHouseData))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.OldGodHouseData))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Record with five scalar fields, embedded by the god-house messages above. Here
				/// login_id is a long, unlike the string login_id in the request messages.
				/// </summary>
				public class DB_GODHOUSE_DATA : ProtocolBase
				{
					/// <summary>
					/// FLAG_ONBATTLE_LAND and FLAG_ONBATTLE_GOD are distinct single bits (1 and 2),
					/// so both fit together in one uint; for example 3 holds both.
					/// </summary>
					public const uint FLAG_ONBATTLE_LAND = 1u;

					public const uint FLAG_ONBATTLE_GOD = 2u;

					public long login_id;

					public uint uGodHouseID;

					public byte cRank;

					public uint uFlag;

					public uint uLv;

					public DB_GODHOUSE_DATA()
					{
						this.ID = ProtocolID.DB_GODHOUSE_DATA;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Fixed wire order: long, uint, byte, uint, uint. Every message that nests
						// this record depends on it staying so.
						packer.Pack_int64(this.login_id);
						packer.Pack_uint32(this.uGodHouseID);
						packer.Pack_byte(this.cRank);
						packer.Pack_uint32(this.uFlag);
						packer.Pack_uint32(this.uLv);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Reads the five fields in the same order they are packed.
						this.login_id = Unpacker.Get_int64();
						this.uGodHouseID = Unpacker.Get_uint32();
						this.cRank = Unpacker.Get_byte();
						this.uFlag = Unpacker.Get_uint32();
						this.uLv = Unpacker.Get_uint32();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Example: login_id 16, uGodHouseID 300, cRank 2, uFlag 3 and uLv 1 give
						// "10,12c,2,3,1," when the base text is empty.
						text = text + this.login_id.ToString("x") + ",";
						text = text + this.uGodHouseID.ToString("x") + ",";
						text = text + this.cRank.ToString("x") + ",";
						text = text + this.uFlag.ToString("x") + ",";
						text = text + this.uLv.ToString("x") + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Each Parse helper is matched to the field's type: ParseLong for
							// login_id, ParseByte for cRank, ParseUInt for the rest.
							if (!ProtocolBase.ParseLong(ref p, ref this.login_id))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uGodHouseID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseByte(ref p, ref this.cRank))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uFlag))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uLv))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Record with a long, a uint and three bytes.
				/// </summary>
				public class DB_STAGE_DATA : ProtocolBase
				{
					/// <summary>
					/// NORMAL, ACTIVITY and HERO are byte constants 0, 1 and 2, the same type as
					/// cType. Nothing in this type limits cType to these three values.
					/// </summary>
					public const byte NORMAL = 0;

					public const byte ACTIVITY = 1;

					public const byte HERO = 2;

					public long login_id;

					public uint uStageID;

					public byte cRate;

					public byte cBattleNum;

					public byte cType;

					public DB_STAGE_DATA()
					{
						this.ID = ProtocolID.DB_STAGE_DATA;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Wire order is login_id, uStageID, then the three bytes cRate, cBattleNum
						// and cType.
						packer.Pack_int64(this.login_id);
						packer.Pack_uint32(this.uStageID);
						packer.Pack_byte(this.cRate);
						packer.Pack_byte(this.cBattleNum);
						packer.Pack_byte(this.cType);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Mirrors PackMembers; the three byte reads must stay in the same relative
						// order, since swapping them would go unnoticed.
						this.login_id = Unpacker.Get_int64();
						this.uStageID = Unpacker.Get_uint32();
						this.cRate = Unpacker.Get_byte();
						this.cBattleNum = Unpacker.Get_byte();
						this.cType = Unpacker.Get_byte();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						// Example: login_id 1, uStageID 4096, cRate 100, cBattleNum 3 and cType 2
						// give "1,1000,64,3,2,".
						text = text + this.login_id.ToString("x") + ",";
						text = text + this.uStageID.ToString("x") + ",";
						text = text + this.cRate.ToString("x") + ",";
						text = text + this.cBattleNum.ToString("x") + ",";
						text = text + this.cType.ToString("x") + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// A failure on any field returns false at once; fields before it keep
							// what they were given.
							if (!ProtocolBase.ParseLong(ref p, ref this.login_id))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uStageID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseByte(ref p, ref this.cRate))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseByte(ref p, ref this.cBattleNum))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseByte(ref p, ref this.cType))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}

				/// <summary>
				/// Record with seven fields mixing longs and uints, embedded by M2C_UnloadRune.
				/// </summary>
				public class DB_RUNE_DATA : ProtocolBase
				{
					public long lUniqID;

					public long login_id;

					public uint uRuneID;

					public uint uLv;

					public long lDeleteTime;

					/// <summary>
					/// Despite its prefix this field is a uint, and it is packed, unpacked and
					/// parsed as a 32-bit unsigned value.
					/// </summary>
					public uint lWhoEquipUniqID;

					public uint uEXP;

					public DB_RUNE_DATA()
					{
						this.ID = ProtocolID.DB_RUNE_DATA;
					}

					public override void DefaultPack(bool packID)
					{
						BinaryPacker binaryPacker = new BinaryPacker();
						if (packID)
						{
							binaryPacker.PackU32((uint)this.ID);
						}
						this.PackMembers(ref binaryPacker);
						this.Data = binaryPacker.GetBuffer();
					}

					public override void PackMembers(ref BinaryPacker packer)
					{
						base.PackMembers(ref packer);
						// Wire order: two longs, two uints, a long, then two uints. UnpackMembers
						// and DefaultParse follow it exactly.
						packer.Pack_int64(this.lUniqID);
						packer.Pack_int64(this.login_id);
						packer.Pack_uint32(this.uRuneID);
						packer.Pack_uint32(this.uLv);
						packer.Pack_int64(this.lDeleteTime);
						packer.Pack_uint32(this.lWhoEquipUniqID);
						packer.Pack_uint32(this.uEXP);
					}

					public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
					{
						BinaryUnpacker binaryUnpacker = new BinaryUnpacker(UnpackData);
						if (unpackID)
						{
							this.ID = (ProtocolID)binaryUnpacker.GetU32();
						}
						this.UnpackMembers(ref binaryUnpacker);
						this.UnpackedIndex = binaryUnpacker.Index;
					}

					public override void UnpackMembers(ref BinaryUnpacker Unpacker)
					{
						base.UnpackMembers(ref Unpacker);
						// Reads the fields in the same order, with each read width matching the
						// width used in PackMembers.
						this.lUniqID = Unpacker.Get_int64();
						this.login_id = Unpacker.Get_int64();
						this.uRuneID = Unpacker.Get_uint32();
						this.uLv = Unpacker.Get_uint32();
						this.lDeleteTime = Unpacker.Get_int64();
						this.lWhoEquipUniqID = Unpacker.Get_uint32();
						this.uEXP = Unpacker.Get_uint32();
					}

					public override string DefaultToString()
					{
						string text = base.DefaultToString();
						if (text != string.Empty)
						{
							text = "{" + text + "},";
						}
						text = text + this.lUniqID.ToString("x") + ",";
						text = text + this.login_id.ToString("x") + ",";
						text = text + this.uRuneID.ToString("x") + ",";
						text = text + this.uLv.ToString("x") + ",";
						// lDeleteTime is a long, so a negative value prints as a sixteen-digit
						// two's complement hex string.
						text = text + this.lDeleteTime.ToString("x") + ",";
						text = text + this.lWhoEquipUniqID.ToString("x") + ",";
						text = text + this.uEXP.ToString("x") + ",";
						return text;
					}

					public override bool DefaultParse(ref string p)
					{
						bool result;
						if (p == string.Empty)
						{
							result = true;
						}
						else
						{
							if (p[0] == '{')
							{
								p = p.Substring(1);
								if (!base.DefaultParse(ref p))
								{
									result = false;
									return result;
								}
								int num = p.IndexOf("},");
								if (num >= 0)
								{
									p = p.Substring(num + 2);
								}
							}
							// Parse helpers follow the field types: ParseLong for the three long
							// fields, ParseUInt for the four uint fields, in wire order.
							if (!ProtocolBase.ParseLong(ref p, ref this.lUniqID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseLong(ref p, ref this.login_id))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uRuneID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uLv))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseLong(ref p, ref this.lDeleteTime))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.lWhoEquipUniqID))
							{
								result = false;
							}
							else if (!ProtocolBase.ParseUInt(ref p, ref this.uEXP))
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
						return result;
					}
				}
			}
		}
	}
}
