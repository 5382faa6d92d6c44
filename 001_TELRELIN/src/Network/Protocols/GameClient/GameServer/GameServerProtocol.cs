/*
 * Defines message types for loading player data, for the shop, item, stage, rune and player
 * records they return, and for two client requests. Each type derives from ProtocolBase and sets
 * its ProtocolID in its constructor. DefaultPack and DefaultUnpack wrap PackMembers and
 * UnpackMembers, which handle the base members first and then this type's fields in a fixed order.
 * DefaultToString and DefaultParse produce and read a comma-separated text form in that same
 * order. A2M_LoadPlayerData nests an M2C_PlayerData, and M2A_AccResData nests an M2C_AccResData.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Model Server發送指定玩家身上的商店資料至Application Server
    /// </summary>
    public class A2M_LoadShopData : ProtocolBase
    {
        /// <summary>
        /// DB_SHOP_DATA陣列
        /// </summary>
        public DB_SHOP_DATA[] ShopData;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Tags the message with its ProtocolID. ShopData stays null and EndPointID stays 0 until a
        /// caller fills them or UnpackMembers runs.
        /// </summary>
        public A2M_LoadShopData() { ID = ProtocolID.A2M_LoadShopData; 
        }
        /// <summary>
        /// Builds the binary form into Data: an optional leading ID, then everything PackMembers
        /// writes. A reader must call DefaultUnpack with the same choice for unpackID that was used
        /// here for packID.
        /// </summary>
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            // The ID goes first as an unsigned 32-bit value. DefaultUnpack reads it back only when
            // unpackID is true, so mismatched flags would shift every later field.
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            // Data takes the buffer from GetBuffer. The packer itself is local to this call.
            this.Data = packer.GetBuffer();
        }
        /// <summary>
        /// The packer is passed by ref, so writing continues in the caller's buffer instead of a
        /// new one.
        /// </summary>
        public override void  PackMembers(ref BinaryPacker packer)
        {
            // Base members are written before this type's fields, and UnpackMembers reads them
            // first as well, so the two methods must keep the same order.
            base.PackMembers(ref packer);
            // ShopData is written before EndPointID. UnpackMembers reads the array through
            // GetArray_ProtocolBase and then the id, in the same order.
            packer.PackArray(ShopData);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            // Reading starts at the beginning of UnpackData, and the optional ID comes before the
            // members, matching the layout DefaultPack writes.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex keeps the unpacker's Index after the last member, which records how
            // far into UnpackData this message reached.
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The array is rebuilt from the bytes, so any earlier ShopData reference is replaced
            // rather than added to.
            ShopData = Unpacker.GetArray_ProtocolBase<DB_SHOP_DATA>();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            // Starts from the base class text. When that text is not empty, it is wrapped as
            // {base}, so that DefaultParse can spot it by its leading brace.
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += ProtocolBase.ArrayToString(ShopData)+",";
            // Numbers are written in lowercase hex with no prefix. For example, an EndPointID of
            // 255 becomes ff.
            result += EndPointID.ToString("x") + ",";
            // Every field, including the last one, ends with a comma.
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            // An empty string counts as a successful parse and leaves every field unchanged.
            if (p == String.Empty) return true;
            // A leading brace marks the base-class block written by DefaultToString. The brace is
            // dropped, the base parses its part, and then everything up to and including the first
            // }, is cut off.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                // If no }, follows, p is left where the base parser stopped.
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Parsing consumes p from the front, one field at a time. The first field that fails
            // returns false, and the fields after it are not parsed.
            if (!ProtocolBase.ParseArray<DB_SHOP_DATA>(ref p, out ShopData)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///104-Application Server要求由Model Server取出指定玩家身上的道具資料
    /// </summary>
    public class M2A_LoadItemData : ProtocolBase
    {
        /// <summary>
        /// 帳戶ID
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Request form holding a 64-bit account id and the EndPointID. The ID set here is written
        /// first when DefaultPack is called with packID true.
        /// </summary>
        public M2A_LoadItemData() { ID = ProtocolID.M2A_LoadItemData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id is packed as a signed 64-bit value, and UnpackMembers must read it back
            // with Get_int64 before reading EndPointID.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            // The base and then the two ids are read in the order PackMembers wrote them.
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // ToString("x") on a negative Int64 gives its two's-complement digits. For example, a
            // login_id of -1 is written as ffffffffffffffff.
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // ParseLong fills login_id and then ParseULong fills EndPointID, in the order
            // DefaultToString wrote them.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///105-Model Server發送指定玩家身上的道具資料至Application Server
    /// </summary>
    public class A2M_LoadItemData : ProtocolBase
    {
        /// <summary>
        /// DB_ITEM_DATA陣列
        /// </summary>
        public DB_ITEM_DATA[] ItemData;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Carries an array of DB_ITEM_DATA records plus the EndPointID, laid out the same way as
        /// A2M_LoadShopData.
        /// </summary>
        public A2M_LoadItemData() { ID = ProtocolID.A2M_LoadItemData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The array comes before EndPointID. Reordering these two lines without changing
            // UnpackMembers would misread both fields.
            packer.PackArray(ItemData);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // GetArray_ProtocolBase builds new DB_ITEM_DATA elements, so ItemData is replaced
            // rather than appended to.
            ItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // ArrayToString renders the whole array as one entry followed by a comma, and
            // ParseArray in DefaultParse reads it back.
            result += ProtocolBase.ArrayToString(ItemData)+",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // The array must parse successfully before the EndPointID is even attempted.
            if (!ProtocolBase.ParseArray<DB_ITEM_DATA>(ref p, out ItemData)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///106 Application Server要求由Model Server取出指定玩家身上的闯关资料
    /// </summary>
    public class M2A_LoadStageData : ProtocolBase
    {
        /// <summary>
        /// 帳戶ID
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Its packed fields match those of M2A_LoadItemData, so only the leading ID, written when
        /// packID is true, tells the two messages apart.
        /// </summary>
        public M2A_LoadStageData() { ID = ProtocolID.M2A_LoadStageData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Signed login_id first, then unsigned EndPointID, and UnpackMembers mirrors that
            // order.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // The Index is stored after both ids and any base members have been consumed.
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // Both ids appear in hex, each followed by a comma.
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // A failure on login_id returns false before EndPointID is read.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///53-client请求玩家自己的资料
    /// </summary>
    public class C2M_RequestPlayerData : ProtocolBase
    {
        /// <summary>
        /// 帳戶唯一标识
        /// </summary>
        public String login_id;
        /// <summary>
        /// Client request that carries the account id as a string, not as the Int64 used by the M2A
        /// request types. login_id has no initializer, so it starts as null.
        /// </summary>
        public C2M_RequestPlayerData() { ID = ProtocolID.C2M_RequestPlayerData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The string is written with Pack_string, and UnpackMembers reads it with Get_string.
            packer.Pack_string(login_id);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Get_string is the only read after the base members, so this message's payload is one
            // string.
            login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // The string is appended as it is, not converted to hex like the numeric fields in the
            // other types.
            result += login_id + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // ParseString fills login_id from the front of p.
            if (!ProtocolBase.ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }
    /// <summary>
    ///103-Application Server要求由Model Server取出指定玩家的资料
    /// </summary>
    public class M2A_LoadPlayerData : ProtocolBase
    {
        /// <summary>
        /// 帳戶uid
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Same two-id layout as the other M2A request types, with login_id as the account's
        /// numeric id.
        /// </summary>
        public M2A_LoadPlayerData() { ID = ProtocolID.M2A_LoadPlayerData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The order login_id then EndPointID must stay in step with UnpackMembers and
            // DefaultParse.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // For example, a login_id of 4096 is written as 1000.
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Both ids must parse for the method to report success.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///107-Model Server发送指定玩家的资料至Application Server
    /// </summary>
    public class A2M_LoadPlayerData : ProtocolBase
    {
        /// <summary>
        /// M2C_PlayerData对象
        /// </summary>
        public M2C_PlayerData SelfData;

        /// <summary>
        /// 客户端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Wraps a complete M2C_PlayerData record together with the EndPointID. SelfData starts
        /// null until it is assigned or unpacked.
        /// </summary>
        public A2M_LoadPlayerData() { ID = ProtocolID.A2M_LoadPlayerData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // SelfData is packed inline through PackProtocolBase with false, and UnpackMembers
            // passes the same false to GetProtocolBase, so the two calls must stay in agreement.
            packer.PackProtocolBase(SelfData, false);
            // EndPointID follows the nested record, so it is read only after the whole
            // M2C_PlayerData has been consumed.
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // A new M2C_PlayerData is produced from the bytes, replacing any earlier SelfData.
            SelfData = Unpacker.GetProtocolBase<M2C_PlayerData>(false);
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // The nested record's ToString output is wrapped in braces and followed by a comma.
            // ParseProtocol in DefaultParse reads it back.
            result += "{" + SelfData.ToString() + "},";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // The nested record is parsed before EndPointID, matching the text order.
            if (!ProtocolBase.ParseProtocol<M2C_PlayerData>(ref p, out SelfData)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///52 玩家资料
    /// </summary>
    public class M2C_PlayerData : ProtocolBase
    {
        /// <summary>
        /// 暱稱
        /// </summary>
        public String pName = String.Empty;

        /// <summary>
        /// 金钱
        /// </summary>
        public Int32 nGold;

        /// <summary>
        /// 好友点数
        /// </summary>
        public Int32 nFriendPoint;

        /// <summary>
        /// 天赋点数
        /// </summary>
        public Int32 nGodGiftPoint;

        /// <summary>
        /// 等级
        /// </summary>
        public Int32 nLv;

        /// <summary>
        /// 任务系统里经验值
        /// </summary>
        public Int64 lExp;

        /// <summary>
        /// 机师 绝招skillid
        /// </summary>
        public UInt32 uSpecialSkillID;

        /// <summary>
        /// 道具资料
        /// </summary>
        public String pItemData = String.Empty;

        /// <summary>
        /// 邀请人id
        /// </summary>
        public String pInviteID = String.Empty;
        /// <summary>
        /// Player record with nine fields. Its three strings start as String.Empty, so by default
        /// packing and text output see an empty value rather than null.
        /// </summary>
        public M2C_PlayerData() { ID = ProtocolID.M2C_PlayerData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            // Order on the wire: pName, the four Int32 counters, lExp, uSpecialSkillID, pItemData
            // and pInviteID. UnpackMembers and DefaultParse both follow exactly this order.
            base.PackMembers(ref packer);
            packer.Pack_string(pName);
            packer.Pack_int32(nGold);
            packer.Pack_int32(nFriendPoint);
            packer.Pack_int32(nGodGiftPoint);
            packer.Pack_int32(nLv);
            // lExp is the record's only 64-bit number and uSpecialSkillID its only unsigned one,
            // so each needs the matching Get_ call when unpacking.
            packer.Pack_int64(lExp);
            packer.Pack_uint32(uSpecialSkillID);
            // Both trailing strings come after all the numeric fields.
            packer.Pack_string(pItemData);
            packer.Pack_string(pInviteID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads mirror PackMembers one for one. Inserting a field in only one of the two
            // methods would misalign every field after it.
            pName = Unpacker.Get_string();
            nGold = Unpacker.Get_int32();
            nFriendPoint = Unpacker.Get_int32();
            nGodGiftPoint = Unpacker.Get_int32();
            nLv = Unpacker.Get_int32();
            lExp = Unpacker.Get_int64();
            uSpecialSkillID = Unpacker.Get_uint32();
            pItemData = Unpacker.Get_string();
            pInviteID = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += pName + ",";
            // Counters are written as hex, so an nGold of 1000 appears as 3e8 and an nLv of 10
            // appears as a.
            result += nGold.ToString("x") + ",";
            result += nFriendPoint.ToString("x") + ",";
            result += nGodGiftPoint.ToString("x") + ",";
            result += nLv.ToString("x") + ",";
            result += lExp.ToString("x") + ",";
            result += uSpecialSkillID.ToString("x") + ",";
            // The string fields are written as they are, without hex conversion.
            result += pItemData + ",";
            result += pInviteID + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Each Parse call consumes one field. A failure part way through returns false, and
            // the fields parsed before it have already been overwritten.
            if (!ProtocolBase.ParseString(ref p, ref pName)) return false;
            if (!ProtocolBase.ParseInt(ref p, ref nGold)) return false;
            if (!ProtocolBase.ParseInt(ref p, ref nFriendPoint)) return false;
            if (!ProtocolBase.ParseInt(ref p, ref nGodGiftPoint)) return false;
            if (!ProtocolBase.ParseInt(ref p, ref nLv)) return false;
            if (!ProtocolBase.ParseLong(ref p, ref lExp)) return false;
            // ParseUInt is used because uSpecialSkillID is unsigned, and ParseLong is used just
            // above for the 64-bit lExp.
            if (!ProtocolBase.ParseUInt(ref p, ref uSpecialSkillID)) return false;
            if (!ProtocolBase.ParseString(ref p, ref pItemData)) return false;
            if (!ProtocolBase.ParseString(ref p, ref pInviteID)) return false;
            return true;
        }
    }
    /// <summary>
    ///112 Application Server要求由Model Server取出指定玩家身上的符文资料
    /// </summary>
    public class M2A_LoadRuneData : ProtocolBase
    {
        /// <summary>
        /// 帳戶ID
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Same two-id request layout as M2A_LoadItemData, distinguished only by this ID.
        /// </summary>
        public M2A_LoadRuneData() { ID = ProtocolID.M2A_LoadRuneData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id then EndPointID, the order UnpackMembers reads them in.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Parsing mirrors DefaultToString: login_id first, then EndPointID.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///110 Application Server要求由Model Server取出指定玩家身上的活动资料
    /// </summary>
    public class M2A_AccResData : ProtocolBase
    {
        /// <summary>
        /// 帳戶ID
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;

        /// <summary>
        /// 活动资料
        /// </summary>
        public M2C_AccResData aAccResData;
        /// <summary>
        /// Unlike the other M2A request types, this one also carries a nested M2C_AccResData after
        /// the ids. aAccResData starts null.
        /// </summary>
        public M2A_AccResData() { ID = ProtocolID.M2A_AccResData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
            // The nested record is packed last, after login_id and EndPointID, and
            // PackProtocolBase receives false here just as GetProtocolBase does in UnpackMembers.
            packer.PackProtocolBase(aAccResData, false);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
            // UnpackMembers reads the nested record last, after both ids, which matches the
            // packing order.
            aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>(false);
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            // The nested record's text is wrapped in braces, in the same way A2M_LoadPlayerData
            // wraps SelfData.
            result += "{" + aAccResData.ToString() + "},";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            // The nested record is parsed only after both ids have succeeded.
            if (!ProtocolBase.ParseProtocol<M2C_AccResData>(ref p, out aAccResData)) return false;
            return true;
        }
    }
    /// <summary>
    ///113-Model Server发送指定玩家身上的闯关资料至Application Server
    /// </summary>
    public class A2M_LoadStageData : ProtocolBase
    {
        /// <summary>
        /// DB_STAGE_DATA阵列
        /// </summary>
        public DB_STAGE_DATA[] StageData;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Carries an array of DB_STAGE_DATA records plus the EndPointID, in the same layout as the
        /// shop and item loads.
        /// </summary>
        public A2M_LoadStageData() { ID = ProtocolID.A2M_LoadStageData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Array first, then EndPointID, which UnpackMembers mirrors.
            packer.PackArray(StageData);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // StageData is rebuilt from the bytes on each unpack.
            StageData = Unpacker.GetArray_ProtocolBase<DB_STAGE_DATA>();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += ProtocolBase.ArrayToString(StageData)+",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // ParseArray must succeed before EndPointID is read.
            if (!ProtocolBase.ParseArray<DB_STAGE_DATA>(ref p, out StageData)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///114-Model Server发送指定玩家身上的符文资料至Application Server
    /// </summary>
    public class A2M_LoadRuneData : ProtocolBase
    {
        /// <summary>
        /// DB_RUNE_DATA阵列
        /// </summary>
        public DB_RUNE_DATA[] RuneData;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// 目前地图
        /// </summary>
        public Byte cMap;
        /// <summary>
        /// Like the other A2M array loads, but with one extra byte, cMap, after the EndPointID.
        /// </summary>
        public A2M_LoadRuneData() { ID = ProtocolID.A2M_LoadRuneData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.PackArray(RuneData);
            packer.Pack_uint64(EndPointID);
            // cMap is packed last as a single byte, so UnpackMembers reads it last with Get_byte.
            packer.Pack_byte(cMap);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            RuneData = Unpacker.GetArray_ProtocolBase<DB_RUNE_DATA>();
            EndPointID = Unpacker.Get_uint64();
            // Reading cMap after EndPointID keeps the same order as PackMembers.
            cMap = Unpacker.Get_byte();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += ProtocolBase.ArrayToString(RuneData)+",";
            result += EndPointID.ToString("x") + ",";
            // A byte is also written in hex. For example, a cMap of 12 appears as c.
            result += cMap.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            if (!ProtocolBase.ParseArray<DB_RUNE_DATA>(ref p, out RuneData)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            // ParseByte fills cMap last. Text that lacks this final field fails to parse.
            if (!ProtocolBase.ParseByte(ref p, ref cMap)) return false;
            return true;
        }
    }
    /// <summary>
    ///115 Application Server要求由Model Server取出指定玩家身上的好友资料
    /// </summary>
    public class M2A_LoadFriendData : ProtocolBase
    {
        /// <summary>
        /// 帳戶ID
        /// </summary>
        public Int64 login_id;

        /// <summary>
        /// 客戶端EndPoint ID
        /// </summary>
        public UInt64 EndPointID;
        /// <summary>
        /// Same two-id request layout as the other M2A load messages.
        /// </summary>
        public M2A_LoadFriendData() { ID = ProtocolID.M2A_LoadFriendData; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // login_id then EndPointID, the order UnpackMembers and DefaultParse expect.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += login_id.ToString("x") + ",";
            result += EndPointID.ToString("x") + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // The ids are parsed in the order DefaultToString wrote them.
            if (!ProtocolBase.ParseLong(ref p, ref login_id)) return false;
            if (!ProtocolBase.ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    ///82 client取消邀请cdkey
    /// </summary>
    public class C2M_CancelInvite : ProtocolBase
    {
        /// <summary>
        /// 使用該cdkey的玩家名稱
        /// </summary>
        public String pInviteName = String.Empty;

        /// <summary>
        /// 帳戶ID
        /// </summary>
        public String login_id;
        /// <summary>
        /// Client request holding two strings. pInviteName defaults to String.Empty, while login_id
        /// has no initializer and starts as null.
        /// </summary>
        public C2M_CancelInvite() { ID = ProtocolID.C2M_CancelInvite; 
        }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void  PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // pInviteName is written before login_id, and UnpackMembers reads them in that order.
            packer.Pack_string(pInviteName);
            packer.Pack_string(login_id);
        }
        public override void DefaultUnpack(Byte[] UnpackData,Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Swapping these two reads would exchange the invitee name and the account id.
            pInviteName = Unpacker.Get_string();
            login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // Both strings are appended as they are, each followed by a comma.
            result += pInviteName + ",";
            result += login_id + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // pInviteName is parsed first and login_id second, and the method returns false on the
            // first string that fails.
            if (!ProtocolBase.ParseString(ref p, ref pInviteName)) return false;
            if (!ProtocolBase.ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }
}
