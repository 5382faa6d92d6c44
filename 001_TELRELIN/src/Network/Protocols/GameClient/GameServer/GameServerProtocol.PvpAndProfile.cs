/*
 * Defines the messages for buying a PvP shop item, fetching the PvP ranking, changing a flag,
 * renaming and changing gold. Each message is a class with public fields and a ProtocolID set in
 * its constructor. Every class works the same way: DefaultPack creates a BinaryPacker, writes the
 * ID if asked, calls PackMembers (base fields first, then its own in declared order) and stores
 * the bytes in Data. DefaultUnpack reads the bytes back through UnpackMembers in the same order
 * and records UnpackedIndex. DefaultToString and DefaultParse give a matching comma-separated text
 * form, with base text wrapped in braces and numbers in hex. The same action appears in several
 * classes, where login_id is a string in the C2M form and an Int64 in the M2A form, so a sender
 * and its receiver have to use the same class for the bytes to line up.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Client request to buy a PvP shop item. Here login_id is a string, while the M2A form carries
    /// it as an Int64.
    /// </summary>
    public class C2M_BuyPvpShopItem : ProtocolBase
    {
        /// <summary>
        /// No class here converts between this string login_id and the Int64 login_id of
        /// M2A_BuyPvpShopItem, so that conversion happens wherever these messages are built.
        /// </summary>
        public string login_id;
        /// <summary>
        /// Row id of the shop item. It is packed with Pack_uint32 and logged in hex, so id 10
        /// appears as "a" in the text form.
        /// </summary>
        public UInt32 pvpShopGameDataId;

        /// <summary>
        /// The constructor only sets ID. This class's own fields keep their language defaults (null
        /// string, zero number) until they are assigned or unpacked.
        /// </summary>
        public C2M_BuyPvpShopItem()
        {
            ID = ProtocolID.C2M_BuyPvpShopItem;
        }

        /// <summary>
        /// Builds Data from the field values at the time of the call. A field changed afterwards
        /// reaches Data only when DefaultPack runs again.
        /// </summary>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                // The ID goes first, as a 4-byte unsigned value, only when packID is true;
                // DefaultUnpack must be called with the same flag.
                packer.PackU32((UInt32)ID);
            }
            // PackMembers is an override, so this call writes the fields of the runtime type. For
            // this class that is the base fields, then login_id, then pvpShopGameDataId.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base fields are packed before this class's fields, and UnpackMembers reads them in
            // the same order; reordering either side breaks the wire format.
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
            // Written with Pack_uint32 and read with Get_uint32 in UnpackMembers. Changing the
            // field's type means changing both calls, and the matching Parse helper, together.
            packer.Pack_uint32(pvpShopGameDataId);
        }

        /// <summary>
        /// Assigns every field this class declares from UnpackData. The base fields are assigned by
        /// the base UnpackMembers, which runs first.
        /// </summary>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                // With unpackID true the first four bytes are taken as the ID and overwrite the
                // value the constructor set; the flag must match the packID used when the bytes
                // were packed.
                ID = (ProtocolID)unpacker.GetU32();
            }
            // UnpackMembers is an override, so the runtime type decides which fields are read
            // after the optional ID.
            UnpackMembers(ref unpacker);
            // UnpackedIndex records how many bytes this message used, so a caller can continue
            // reading anything that follows in the same buffer.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Get_string here pairs with Pack_string in PackMembers. This is the first field read
            // after the base fields.
            login_id = Unpacker.Get_string();
            pvpShopGameDataId = Unpacker.Get_uint32();
        }

        /// <summary>
        /// With empty base text, login_id "u1" and pvpShopGameDataId 255 give "u1,ff,". With base
        /// text B the result is "{B},u1,ff,".
        /// </summary>
        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // login_id is written raw, so a comma inside it splits the field and the round trip
            // through DefaultParse no longer lines up.
            result += login_id + ",";
            // Numbers are logged in hex with no prefix; for example pvpShopGameDataId 255 is
            // written as "ff,". The Parse helpers must read the same base for the round trip to
            // hold.
            result += pvpShopGameDataId.ToString("x") + ",";
            // Every field, the last one included, ends with a comma, so the text of a non-empty
            // message always ends with ','.
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as a successful parse and leaves every field at its current
            // value.
            if (p == string.Empty)
                return true;

            // A leading '{' is the only sign that base-class text is present; DefaultToString adds
            // it only when the base produced non-empty text.
            if (p[0] == '{')
            {
                // Drops the '{' so that the base parser starts at the first character of its own
                // text.
                p = p.Substring(1);
                // If the base text fails to parse, the method stops before any of this class's own
                // fields is touched.
                if (!base.DefaultParse(ref p))
                    return false;

                // The base text was wrapped as "{base}," by DefaultToString, so after the base
                // parser runs, everything up to and including the first "}," is skipped. If the
                // base text itself holds "},", the skip stops early and the fields below are read
                // from the wrong place.
                Int32 nIndex = p.IndexOf("},");
                // When no "}," is found, p is left as the base parser left it and field parsing
                // starts there.
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // Fields are read in the order DefaultToString writes them. If one fails, false is
            // returned and every field after it keeps its previous value.
            if (!ParseString(ref p, ref login_id))
                return false;
            if (!ParseUInt(ref p, ref pvpShopGameDataId))
                return false;
            // p is a ref parameter, so the caller gets back whatever text the parse steps leave in
            // it, such as the rest of an enclosing message.
            return true;
        }
    }

    /// <summary>
    /// Forwards the shop purchase with a numeric login_id and the point cost. Field order on the
    /// wire is login_id, pvpShopGameDataId, costPvpPoint.
    /// </summary>
    public class M2A_BuyPvpShopItem : ProtocolBase
    {
        /// <summary>
        /// The numeric form of the login id. It is packed with Pack_int64 and parsed with
        /// ParseLong, unlike the string login_id of C2M_BuyPvpShopItem.
        /// </summary>
        public Int64 login_id;
        public UInt32 pvpShopGameDataId;
        /// <summary>
        /// The cost is a signed Int32 and is written in hex, so a cost of 300 appears as "12c" in
        /// the text form.
        /// </summary>
        public Int32 costPvpPoint;

        public M2A_BuyPvpShopItem()
        {
            ID = ProtocolID.M2A_BuyPvpShopItem;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // Each Pack_ call here pairs with the Get_ call in the same position in UnpackMembers:
            // Get_int64, then Get_uint32, then Get_int32.
            packer.Pack_int64(login_id);
            packer.Pack_uint32(pvpShopGameDataId);
            packer.Pack_int32(costPvpPoint);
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
            pvpShopGameDataId = Unpacker.Get_uint32();
            costPvpPoint = Unpacker.Get_int32();
        }

        /// <summary>
        /// With empty base text, login_id 1000, pvpShopGameDataId 5 and costPvpPoint 300 give
        /// "3e8,5,12c,".
        /// </summary>
        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // Signed values go through ToString("x") as two's complement; for example costPvpPoint
            // -1 logs as "ffffffff" and login_id -1 as sixteen 'f's.
            result += login_id.ToString("x") + ",";
            result += pvpShopGameDataId.ToString("x") + ",";
            result += costPvpPoint.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // Each Parse helper takes a ref to its field's exact type, so changing a field's type
            // means changing the helper called here as well.
            if (!ParseLong(ref p, ref login_id))
                return false;
            if (!ParseUInt(ref p, ref pvpShopGameDataId))
                return false;
            if (!ParseInt(ref p, ref costPvpPoint))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Purchase result. This type derives from ProtocolToClient rather than ProtocolBase, so its
    /// base fields on the wire and in text come from that class.
    /// </summary>
    public class A2M_BuyPvpShopItem : ProtocolToClient
    {
        /// <summary>
        /// This result has no login_id. It carries only the item id, the cost and the point check.
        /// </summary>
        public UInt32 pvpShopGameDataId;
        public Int32 costPvpPoint;
        public bool bIsPointEnough;

        public A2M_BuyPvpShopItem()
        {
            ID = ProtocolID.A2M_BuyPvpShopItem;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((UInt32)ID);
            }
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            // The bytes before pvpShopGameDataId are whatever ProtocolToClient writes, so a reader
            // has to unpack this message as A2M_BuyPvpShopItem, not as a ProtocolBase-derived
            // class with the same fields.
            base.PackMembers(ref packer);
            packer.Pack_uint32(pvpShopGameDataId);
            packer.Pack_int32(costPvpPoint);
            // Booleans are packed with Pack_boolean and logged as "1" or "0"; ParseBool has to
            // accept that form.
            packer.Pack_boolean(bIsPointEnough);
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
            // Reads ProtocolToClient's fields first, mirroring the base call in PackMembers, then
            // the three fields of this class in packing order.
            base.UnpackMembers(ref Unpacker);
            pvpShopGameDataId = Unpacker.Get_uint32();
            costPvpPoint = Unpacker.Get_int32();
            bIsPointEnough = Unpacker.Get_boolean();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, pvpShopGameDataId 16, costPvpPoint 50 and bIsPointEnough true
            // give "10,32,1,".
            result += pvpShopGameDataId.ToString("x") + ",";
            result += costPvpPoint.ToString("x") + ",";
            result += bIsPointEnough ? "1," : "0,";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // The order here is id, cost, flag, the same order as PackMembers and DefaultToString.
            if (!ParseUInt(ref p, ref pvpShopGameDataId))
                return false;
            if (!ParseInt(ref p, ref costPvpPoint))
                return false;
            if (!ParseBool(ref p, ref bIsPointEnough))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Reply to the client with the cost, whether points were enough, and the bought item record
    /// nested after the two plain fields.
    /// </summary>
    public class M2C_BuyPvpShopItem : ProtocolBase
    {
        public Int32 costPvpPoint;
        public bool bIsPointEnough;
        /// <summary>
        /// The field is assigned from the value GetProtocolBase or ParseProtocol returns, so the
        /// reference is replaced on unpack and on parse rather than filled in place.
        /// </summary>
        public DB_ITEM_DATA buyItemDbData;

        public M2C_BuyPvpShopItem()
        {
            ID = ProtocolID.M2C_BuyPvpShopItem;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((UInt32)ID);
            }
            // Data holds the base fields, the cost, the boolean and then the nested item record,
            // in that order.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int32(costPvpPoint);
            // The boolean comes before the nested item, so the item's bytes start right after it.
            packer.Pack_boolean(bIsPointEnough);
            // buyItemDbData is packed with PackProtocolBase(…, false) and read back with
            // GetProtocolBase(false); both sides must pass the same flag, or the unpacker reads
            // the item's fields at the wrong offset.
            packer.PackProtocolBase(buyItemDbData, false);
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
            // costPvpPoint is read first here, but unlike A2M_BuyPvpShopItem no pvpShopGameDataId
            // comes before it. The bought item is described by buyItemDbData instead.
            costPvpPoint = Unpacker.Get_int32();
            bIsPointEnough = Unpacker.Get_boolean();
            // The nested item is the last field read, so UnpackedIndex ends up just past the
            // item's bytes.
            buyItemDbData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, costPvpPoint 20 and bIsPointEnough false give "14,0," followed
            // by the braced item text and a comma.
            result += costPvpPoint.ToString("x") + ",";
            result += bIsPointEnough ? "1," : "0,";
            // buyItemDbData.ToString() is called with no null check, so logging a message whose
            // item was never set throws; the braces let DefaultParse hand the nested text to
            // ParseProtocol as one unit.
            result += "{" + buyItemDbData.ToString() + "},";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // Cost and flag are parsed before ParseProtocol, so the braced item text is the next
            // thing ParseProtocol reaches.
            if (!ParseInt(ref p, ref costPvpPoint))
                return false;
            if (!ParseBool(ref p, ref bIsPointEnough))
                return false;
            // ParseProtocol writes through an out parameter, so buyItemDbData is replaced even on
            // the path that later returns false.
            if (!ParseProtocol(ref p, out buyItemDbData))
                return false;
            // Reaching this line means all three fields were read, and buyItemDbData holds the
            // record built from the braced text.
            return true;
        }
    }
    /// <summary>
    /// Client request for the PvP ranking list, keyed by a string login_id.
    /// </summary>
    public class C2M_GetPvpRank : ProtocolBase
    {
        /// <summary>
        /// The request's only field of its own. It has no page, count or range field.
        /// </summary>
        public string login_id;

        public C2M_GetPvpRank()
        {
            ID = ProtocolID.C2M_GetPvpRank;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // A single string after the base fields, so the message's own payload is just the
            // packed login_id.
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
            // login_id is the only field of its own, so UnpackedIndex lands right after it.
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, login_id "u1" gives "u1,", which is written raw, not in hex.
            result += login_id + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseString(ref p, ref login_id))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Forwarded ranking request carrying login_id as an Int64.
    /// </summary>
    public class M2A_GetPvpRank : ProtocolBase
    {
        /// <summary>
        /// The Int64 form of the id carried as a string in C2M_GetPvpRank. Both messages carry just
        /// this one field after the base fields.
        /// </summary>
        public Int64 login_id;

        public M2A_GetPvpRank()
        {
            ID = ProtocolID.M2A_GetPvpRank;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            packer.Pack_int64(login_id);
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
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // The id is written in hex without a prefix, so login_id 4096 logs as "1000,", which
            // can be mistaken for a decimal value.
            result += login_id.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseLong(ref p, ref login_id))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Ranking reply that still carries login_id next to the rank records.
    /// </summary>
    public class A2M_GetPvpRank : ProtocolBase
    {
        public Int64 login_id;
        /// <summary>
        /// Rank records. The wire form uses PackArray and GetArray_ProtocolBase, and the text form
        /// uses ArrayToString and ParseArray.
        /// </summary>
        public DB_PVP_RANK[] pvpRankDbDatas;

        public A2M_GetPvpRank()
        {
            ID = ProtocolID.A2M_GetPvpRank;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // login_id comes before the array, so GetArray_ProtocolBase starts reading right after
            // the Get_int64 value.
            packer.Pack_int64(login_id);
            // PackArray and GetArray_ProtocolBase must agree on how the element count and any null
            // array are encoded; this code does no count or null check of its own.
            packer.PackArray(pvpRankDbDatas);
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
            // The array reference is replaced on every unpack by whatever GetArray_ProtocolBase
            // returns.
            pvpRankDbDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_RANK>();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, login_id 1 gives "1," and then the array text followed by a
            // comma.
            result += login_id.ToString("x") + ",";
            // ArrayToString output is followed by a comma like every other field so ParseArray can
            // find where the array ends.
            result += ArrayToString(pvpRankDbDatas) + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseLong(ref p, ref login_id))
                return false;
            // ParseArray assigns through out, so pvpRankDbDatas is overwritten even if parsing
            // fails part way.
            if (!ParseArray(ref p, out pvpRankDbDatas))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Ranking reply to the client, made of the rank records only.
    /// </summary>
    public class M2C_GetPvpRank : ProtocolBase
    {
        /// <summary>
        /// Holds the same record type as A2M_GetPvpRank.pvpRankDbDatas but carries no login_id.
        /// </summary>
        public DB_PVP_RANK[] pvpRankDbDatas;

        public M2C_GetPvpRank()
        {
            ID = ProtocolID.M2C_GetPvpRank;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // The array is the only field of its own, so everything after the base fields is what
            // PackArray writes.
            packer.PackArray(pvpRankDbDatas);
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
            // No login_id is read here, so the array is read right after the base fields.
            pvpRankDbDatas = Unpacker.GetArray_ProtocolBase<DB_PVP_RANK>();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // The whole text form is the array text plus a trailing comma, with the braced base
            // text in front when there is any.
            result += ArrayToString(pvpRankDbDatas) + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseArray(ref p, out pvpRankDbDatas))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Sends a flag value as one unsigned 32-bit field, logged in hex.
    /// </summary>
    public class M2C_ModifyFlag : ProtocolBase
    {
        /// <summary>
        /// Written in hex, which shows bit patterns directly. A value of 9 (bits 0 and 3) logs as
        /// "9," and 0x80000000 as "80000000,".
        /// </summary>
        public UInt32 uFlag;

        public M2C_ModifyFlag()
        {
            ID = ProtocolID.M2C_ModifyFlag;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // The flag is the only field of its own and is read back by Get_uint32.
            packer.Pack_uint32(uFlag);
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
            uFlag = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, uFlag 255 gives "ff,".
            result += uFlag.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseUInt(ref p, ref uFlag))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Flag change carrying the numeric login_id followed by the flag; the order must match on both
    /// ends.
    /// </summary>
    public class M2A_ModifyFlag : ProtocolBase
    {
        /// <summary>
        /// Unlike M2C_ModifyFlag, this form carries the numeric login_id in front of the flag.
        /// </summary>
        public Int64 login_id;
        public UInt32 uFlag;

        public M2A_ModifyFlag()
        {
            ID = ProtocolID.M2A_ModifyFlag;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // login_id is packed before uFlag, and UnpackMembers and DefaultParse keep that order.
            packer.Pack_int64(login_id);
            packer.Pack_uint32(uFlag);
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
            // uFlag follows login_id in the buffer. Reading them the other way round would take
            // bytes from the wrong positions for both.
            uFlag = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, login_id 255 and uFlag 3 give "ff,3,".
            result += login_id.ToString("x") + ",";
            result += uFlag.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseLong(ref p, ref login_id))
                return false;
            if (!ParseUInt(ref p, ref uFlag))
                return false;
            return true;
        }
    }
    /// <summary>
    /// Client rename request. pName is packed before login_id, the reverse of the order used in
    /// M2A_ChangeName.
    /// </summary>
    public class C2M_ChangeName : ProtocolBase
    {
        public string pName;
        public string login_id;

        public C2M_ChangeName()
        {
            ID = ProtocolID.C2M_ChangeName;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // Both fields are strings, so swapping these two calls would still unpack without
            // error, but the name would land in login_id.
            packer.Pack_string(pName);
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
            pName = Unpacker.Get_string();
            // Read in the same order as packed: the name first, then the login id.
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // Both strings are logged raw, so a name with a comma or "}," in it does not parse
            // back into the same fields.
            result += pName + ",";
            // With empty base text, pName "abc" and login_id "7" give "abc,7,".
            result += login_id + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // pName is parsed first, matching the order DefaultToString writes it.
            if (!ParseString(ref p, ref pName))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Rename result to the client with the name, a success flag and an array of updated item
    /// records.
    /// </summary>
    public class M2C_ChangeName : ProtocolBase
    {
        public string pName;
        public bool bSuccess;
        /// <summary>
        /// Updated item records sent with the rename result. They are packed with PackArray after
        /// the name and the flag.
        /// </summary>
        public DB_ITEM_DATA[] UpdateItemData;

        public M2C_ChangeName()
        {
            ID = ProtocolID.M2C_ChangeName;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            packer.Pack_string(pName);
            // bSuccess sits between the name and the array, so UnpackMembers reads Get_boolean
            // before GetArray_ProtocolBase.
            packer.Pack_boolean(bSuccess);
            packer.PackArray(UpdateItemData);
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
            pName = Unpacker.Get_string();
            bSuccess = Unpacker.Get_boolean();
            // The array is read last, after Get_string and Get_boolean, so UnpackedIndex points
            // past the array's bytes.
            UpdateItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            result += pName + ",";
            // With empty base text, pName "abc" and bSuccess true give "abc,1," followed by the
            // array text and a comma.
            result += bSuccess ? "1," : "0,";
            result += ArrayToString(UpdateItemData) + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseString(ref p, ref pName))
                return false;
            if (!ParseBool(ref p, ref bSuccess))
                return false;
            if (!ParseArray(ref p, out UpdateItemData))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Forwarded rename carrying the numeric login_id, the new name and EndPointID.
    /// </summary>
    public class M2A_ChangeName : ProtocolBase
    {
        public Int64 login_id;
        public string pName;
        /// <summary>
        /// EndPointID is an unsigned 64-bit value packed with Pack_uint64 and parsed with
        /// ParseULong; the type must match on both ends.
        /// </summary>
        public UInt64 EndPointID;

        public M2A_ChangeName()
        {
            ID = ProtocolID.M2A_ChangeName;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            // Order on the wire is login_id, pName, EndPointID. UnpackMembers reads Get_int64,
            // Get_string and Get_uint64 in that order.
            packer.Pack_int64(login_id);
            packer.Pack_string(pName);
            packer.Pack_uint64(EndPointID);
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
            pName = Unpacker.Get_string();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            result += login_id.ToString("x") + ",";
            result += pName + ",";
            // With empty base text, login_id 16, pName "abc" and EndPointID 4096 give
            // "10,abc,1000,".
            result += EndPointID.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseLong(ref p, ref login_id))
                return false;
            if (!ParseString(ref p, ref pName))
                return false;
            // ParseULong matches the UInt64 field, while ParseLong is used for the signed login_id
            // just before it.
            if (!ParseULong(ref p, ref EndPointID))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Rename answer carrying the name and the same EndPointID passed in M2A_ChangeName.
    /// </summary>
    public class A2M_ChangeName : ProtocolBase
    {
        /// <summary>
        /// No login_id or success flag here. The name and EndPointID are the only fields of its
        /// own.
        /// </summary>
        public string pName;
        public UInt64 EndPointID;

        public A2M_ChangeName()
        {
            ID = ProtocolID.A2M_ChangeName;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            packer.Pack_string(pName);
            // pName comes before EndPointID, the same relative order as in M2A_ChangeName, where
            // login_id comes before both.
            packer.Pack_uint64(EndPointID);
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
            pName = Unpacker.Get_string();
            EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            result += pName + ",";
            // EndPointID is written in hex, so 4096 logs as "1000,".
            result += EndPointID.ToString("x") + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            if (!ParseString(ref p, ref pName))
                return false;
            if (!ParseULong(ref p, ref EndPointID))
                return false;
            return true;
        }
    }
    /// <summary>
    /// Client request to change gold. nNum is signed, so it can hold negative amounts; it is logged
    /// in hex, so -100 appears as "ffffff9c".
    /// </summary>
    public class C2M_ChangeGold : ProtocolBase
    {
        /// <summary>
        /// Signed amount, packed with Pack_int32 and read back with Get_int32 and ParseInt.
        /// </summary>
        public Int32 nNum;
        /// <summary>
        /// A separate flag value, packed right after nNum with Pack_uint32.
        /// </summary>
        public UInt32 uFlag;
        public string login_id;

        public C2M_ChangeGold()
        {
            ID = ProtocolID.C2M_ChangeGold;
        }

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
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
            packer.Pack_int32(nNum);
            packer.Pack_uint32(uFlag);
            // login_id is packed last here, after the two numbers, unlike the other client
            // requests, which pack it first or right after the name.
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
            // Reads nNum, then uFlag, then login_id, the order in which PackMembers wrote them.
            nNum = Unpacker.Get_int32();
            uFlag = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string result = base.DefaultToString();
            if (result != String.Empty)
            {
                result = "{" + result + "},";
            }
            // With empty base text, nNum 100, uFlag 1 and login_id "7" give "64,1,7,". The two
            // numbers are hex and login_id is written raw.
            result += nNum.ToString("x") + ",";
            result += uFlag.ToString("x") + ",";
            result += login_id + ",";
            return result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                Int32 nIndex = p.IndexOf("},");
                if (nIndex >= 0)
                {
                    p = p.Substring(nIndex + 2);
                }
            }

            // Parses in the same order as the text: the two hex numbers, then the raw login_id.
            if (!ParseInt(ref p, ref nNum))
                return false;
            if (!ParseUInt(ref p, ref uFlag))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;
            // Returning true means nNum, uFlag and login_id were all read from the text.
            return true;
        }
    }
}
