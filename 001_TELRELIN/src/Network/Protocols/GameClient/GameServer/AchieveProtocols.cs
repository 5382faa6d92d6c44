
/*
 * Defines message classes for game-server traffic: invitation replies, a player's own data, hero,
 * stage and rune lists, disconnect notices, and a server login with its reply. Every class sets
 * its protocol ID in the constructor and offers two matching pairs of methods. DefaultPack calls
 * PackMembers and stores the bytes in Data; DefaultUnpack calls UnpackMembers and records the
 * reader's final position in UnpackedIndex. DefaultToString and DefaultParse give a
 * comma-separated text form in which the base class's part sits in braces first. Within a class,
 * all four methods must handle the fields in the same order, because neither form carries field
 * names.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 链接好友回应
    /// </summary>
    public class A2M_NotAgreeInvite : ProtocolToClient
    {
        /// <summary>
        /// 客户端被邀请ID
        /// </summary>
        public string pInviteName = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public A2M_NotAgreeInvite()
        {
            // The only field, pInviteName, starts as the empty string, so a fresh instance packs
            // and prints an empty value rather than null. The ID set here is what DefaultPack
            // writes when packID is true. DefaultUnpack overwrites it when unpackID is true.
            ID = ProtocolID.A2M_NotAgreeInvite;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // A new packer is made on each call, so Data is replaced as a whole rather than
            // appended to; two calls give two separate buffers.
            BinaryPacker packer = new BinaryPacker();
            // The ID goes out as an unsigned 32-bit value only when packID is true. The receiver
            // must pass the same choice to DefaultUnpack, or it will read member bytes as an ID,
            // or the ID as the first member.
            if (packID)
                packer.PackU32((uint)ID);
            // PackMembers writes the base class's members first and then this class's own, so the
            // ID, when present, always comes before everything else.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base members come first, which is why UnpackMembers must also call
            // base.UnpackMembers before it reads pInviteName.
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteName);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // The unpacker starts at the beginning of UnpackData, so the buffer must begin with
            // this message, or with its ID when unpackID is true.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex records how far the unpacker got after the last member, which lets a
            // caller tell where this message's bytes end inside UnpackData.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads must follow PackMembers in exactly the same order, because the bytes carry no
            // field tags. A new field has to be added at the same position in both methods, and in
            // the text methods below.
            pInviteName = Unpacker.Get_string();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            // The text form nests the base class's own text. If the base gives "x" and pInviteName
            // is "bob", the result is "{x},bob,"; if the base gives the empty string, it is just
            // "bob,".
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // Every field is followed by a comma, including the last, so the string always ends in
            // a comma when any field is written.
            res += pInviteName + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as success and leaves every field unchanged, so parsing ""
            // never clears earlier values.
            if (p == string.Empty)
                return true;

            // A leading brace marks the base-class section that DefaultToString writes; without it
            // the whole string is read as this class's own fields.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                // After the base class parses its part, everything up to and including the first
                // "}," is dropped. For "{x},bob," that leaves "bob,". If no "}," is found, p stays
                // as the base parse left it.
                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // The method returns false at the first field that fails to parse; fields already read
            // keep their new values.
            if (!ParseString(ref p, ref pInviteName)) return false;

            return true;
        }
    };

    /// <summary>
    /// 链接好友回应
    /// </summary>
    public class M2C_NotAgreeInvite : ProtocolBase
    {
        /// <summary>
        /// 客户端被邀请ID
        /// </summary>
        public string pInviteName = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_NotAgreeInvite()
        {
            // Carries the same single string as A2M_NotAgreeInvite but derives from ProtocolBase
            // and uses its own ID. The two can therefore produce different bytes for the same
            // name: they differ in the ID and in whatever each base class packs.
            ID = ProtocolID.M2C_NotAgreeInvite;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as the other classes: optional 32-bit ID, then members, then the
            // buffer is stored in Data.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base members first, then the name. UnpackMembers reads them in this same order.
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteName);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // A fresh unpacker over UnpackData; the ID is read only when unpackID is true, to
            // match how the sender packed.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Records the reader's position after the last member, as in the other classes.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Must stay the counterpart of the Pack_string call in PackMembers; reading any other
            // type here would shift every later read.
            pInviteName = Unpacker.Get_string();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            // Wraps the base text in braces only when it is non-empty, so "{}," never appears for
            // a base that prints nothing.
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            res += pInviteName + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input is treated as success and changes no field.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                // The base class consumes its own part first. The skip to just past "}," then
                // drops any of the base section it did not consume.
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // A false from ParseString is passed straight up; pInviteName may already hold a new
            // value by then.
            if (!ParseString(ref p, ref pInviteName)) return false;

            return true;
        }
    };

    /// <summary>
    /// 邀请好友回应
    /// </summary>
    public class M2A_InviteFrined : ProtocolBase
    {

        /// <summary>
        /// login_id
        /// </summary>
        public long login_id = 0;
        /// <summary>
        /// EndPointID
        /// </summary>
        public ulong EndPointID = 0;
        /// <summary>
        /// 客户端被邀请ID
        /// </summary>
        public string pInviteID;
        /// <summary>
        /// 客户端邀请ID
        /// </summary>
        public string pMyInviteID;
        /// <summary>
        /// 单个英雄数据
        /// </summary>
        public DB_HERO_DATA MyHeroData;
        /// <summary>
        /// 构造函数
        /// </summary>
        public M2A_InviteFrined()
        {
            // pInviteID and pMyInviteID have no initializer, so they are null on a new instance,
            // and MyHeroData is null until it is assigned. login_id and EndPointID start at 0.
            ID = ProtocolID.M2A_InviteFrined;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            // Data holds the optional ID followed by the members in PackMembers order.
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Order on the wire: signed 64-bit login_id, unsigned 64-bit EndPointID, the two
            // strings, then the nested hero record. UnpackMembers reads them back in the same
            // sequence.
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
            packer.Pack_string(pInviteID);
            packer.Pack_string(pMyInviteID);
            // The nested hero record is packed with the flag false, and UnpackMembers reads it
            // with the same false. The two calls must change together, or the reader will misplace
            // the record's bytes.
            packer.PackProtocolBase(MyHeroData, false);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex ends up after the nested hero record, which is the last thing read.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Signed and unsigned 64-bit reads mirror Pack_int64 and Pack_uint64 above; swapping
            // them would keep the byte count but change how values above the signed range come
            // out.
            login_id = Unpacker.Get_int64();
            EndPointID = Unpacker.Get_uint64();
            pInviteID = Unpacker.Get_string();
            pMyInviteID = Unpacker.Get_string();
            // GetProtocolBase builds a new DB_HERO_DATA from the stream, so MyHeroData is replaced
            // rather than filled in.
            MyHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // Numbers are written in lowercase hex without a prefix. A login_id of 255 gives
            // "ff,", and a negative value is shown in two's complement, so -1 gives
            // "ffffffffffffffff,".
            res += login_id.ToString("x") + ",";
            res += EndPointID.ToString("x") + ",";
            res += pInviteID + ",";
            res += pMyInviteID + ",";
            // MyHeroData must be non-null here, since ToString is called on it directly. Its text
            // is wrapped in braces so that its own commas stay grouped.
            res += "{" + MyHeroData.ToString() + "},";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds with no change, the same rule as in the other classes.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }

            // Fields are parsed in the order DefaultToString writes them: two numbers, two
            // strings, then the nested record.
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseULong(ref p, ref EndPointID)) return false;
            if (!ParseString(ref p, ref pInviteID)) return false;
            if (!ParseString(ref p, ref pMyInviteID)) return false;
            // MyHeroData is an out argument, so the call always assigns it when it returns. That
            // happens whether it reports success or failure, and only if every earlier field
            // parsed.
            if (!ParseProtocol<DB_HERO_DATA>(ref p, out MyHeroData)) return false;

            return true;
        }
    };


    /// <summary>
    /// 玩家数据回应
    /// </summary>
    public class M2C_SelfData : ProtocolBase
    {
        /// <summary>
        /// login_id
        /// </summary>
        public long login_id = 0;
        /// <summary>
        /// 账号名
        /// </summary>
        public string acc_id = string.Empty;
        /// <summary>
        /// 英雄点数
        /// </summary>
        public int nPoints = 0;
        /// <summary>
        /// 免费英雄点数
        /// </summary>
        public int nFreePoints = 0;
        /// <summary>
        /// 全部英雄点数
        /// </summary>
        public int nPointsSpend = 0;
        /// <summary>
        /// 全部免费点数
        /// </summary>
        public int nFreePointsSpend = 0;
        /// <summary>
        /// 使用英雄总点数
        /// </summary>
        public int nTotalPoints = 0;
        /// <summary>
        /// 使用英雄免费点数
        /// </summary>
        public int nTotalFreePoints = 0;
        /// <summary>
        /// 游戏币
        /// </summary>
        public int nGold = 0;
        /// <summary>
        /// 友情点数
        /// </summary>
        public int nFriendPoint = 0;
        /// <summary>
        /// 神之赠礼点数
        /// </summary>
        public int nGodGiftPoint = 0;
        /// <summary>
        /// 玩家等级
        /// </summary>
        public byte cLevel = 1;
        /// <summary>
        /// 玩家经验
        /// </summary>
        public long lExp = 0;
        /// <summary>
        /// 玩家名字
        /// </summary>
        public string pName = string.Empty;
        /// <summary>
        /// 意向标志
        /// </summary>
        public uint uFlag = 0;
        /// <summary>
        /// 留言信息
        /// </summary>
        public string pMessage = string.Empty;
        /// <summary>
        /// 特技ID
        /// </summary>
        public uint uSpecialSkillID = 0;
        /// <summary>
        /// 邀请ID，用于获取友情点数
        /// </summary>
        public string pInviteID = string.Empty;
        /// <summary>
        /// 每日神之赠礼时间
        /// </summary>
        public long lDailyGiftTime = 0;
        /// <summary>
        /// 每日神之赠礼ID
        /// </summary>
        public uint uDailyGiftID = 0;
        /// <summary>
        /// 已连续领取几天
        /// </summary>
        public uint uDailyGiftDay = 0;
        /// <summary>
        /// 拥有的英雄，格式：id:level;（这里的ID是英雄gid.rid（gid是英雄id，rid是稀有度），Level是英雄等级，低8位是星级，高8位是遗产等级）
        /// 玩家购买英雄的ID列表，服务器注意查看，不能超出玩家拥有的范围
        /// </summary>
        public string pBuyHero = string.Empty;
        /// <summary>
        /// 卖出的英雄，格式：id:level;（这里的ID是英雄gid.rid（gid是英雄id，rid是稀有度），Level是英雄等级，低8位是星级，高8位是遗产等级）
        /// 玩家卖出英雄的ID列表
        /// </summary>
        public string pSellHero = string.Empty;
        /// <summary>
        /// 今日购买魔币次数
        /// </summary>
        public byte cBuyMoneyTimes = 0;
        /// <summary>
        /// 神食时间
        /// </summary>
        public long lGodFoodTime = 0;
        /// <summary>
        /// 服务器时间
        /// </summary>
        public long lServerTime = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_SelfData()
        {
            // Holds 26 fields. cLevel starts at 1, each other number at 0 and each string at the
            // empty string, so a new instance packs without null strings.
            ID = ProtocolID.M2C_SelfData;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere; the resulting Data holds the optional ID and all 26
            // fields.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Wire order runs: login_id, acc_id, nine 32-bit counters, level, experience, name,
            // flag, message, skill ID, invite ID, three daily-gift values, the two hero lists, the
            // money-purchase count and two timestamps. UnpackMembers and DefaultParse follow the
            // same order.
            packer.Pack_int64(login_id);
            packer.Pack_string(acc_id);
            packer.Pack_int32(nPoints);
            packer.Pack_int32(nFreePoints);
            packer.Pack_int32(nPointsSpend);
            packer.Pack_int32(nFreePointsSpend);
            packer.Pack_int32(nTotalPoints);
            packer.Pack_int32(nTotalFreePoints);
            packer.Pack_int32(nGold);
            packer.Pack_int32(nFriendPoint);
            packer.Pack_int32(nGodGiftPoint);
            // cLevel and cBuyMoneyTimes each take one byte. Any value of their byte type fits, and
            // there is no length prefix to misread.
            packer.Pack_byte(cLevel);
            packer.Pack_int64(lExp);
            packer.Pack_string(pName);
            packer.Pack_uint32(uFlag);
            packer.Pack_string(pMessage);
            packer.Pack_uint32(uSpecialSkillID);
            packer.Pack_string(pInviteID);
            packer.Pack_int64(lDailyGiftTime);
            packer.Pack_uint32(uDailyGiftID);
            packer.Pack_uint32(uDailyGiftDay);
            // pBuyHero and pSellHero are packed as plain strings. The id:level; layout inside them
            // is not checked or split here.
            packer.Pack_string(pBuyHero);
            packer.Pack_string(pSellHero);
            packer.Pack_byte(cBuyMoneyTimes);
            packer.Pack_int64(lGodFoodTime);
            packer.Pack_int64(lServerTime);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // The unpacker reads from the start of UnpackData. Extra bytes after lServerTime are
            // left unread, and UnpackedIndex shows where reading stopped.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads mirror PackMembers one for one. Moving a single line here, for example reading
            // nGold before nTotalFreePoints, would shift every later value.
            login_id = Unpacker.Get_int64();
            acc_id = Unpacker.Get_string();
            nPoints = Unpacker.Get_int32();
            nFreePoints = Unpacker.Get_int32();
            nPointsSpend = Unpacker.Get_int32();
            nFreePointsSpend = Unpacker.Get_int32();
            nTotalPoints = Unpacker.Get_int32();
            nTotalFreePoints = Unpacker.Get_int32();
            nGold = Unpacker.Get_int32();
            nFriendPoint = Unpacker.Get_int32();
            nGodGiftPoint = Unpacker.Get_int32();
            // A single-byte read matching Pack_byte; reading more than one byte here would throw
            // off lExp and everything after it.
            cLevel = Unpacker.Get_byte();
            lExp = Unpacker.Get_int64();
            pName = Unpacker.Get_string();
            uFlag = Unpacker.Get_uint32();
            pMessage = Unpacker.Get_string();
            uSpecialSkillID = Unpacker.Get_uint32();
            pInviteID = Unpacker.Get_string();
            lDailyGiftTime = Unpacker.Get_int64();
            uDailyGiftID = Unpacker.Get_uint32();
            uDailyGiftDay = Unpacker.Get_uint32();
            // The hero lists come back as whole strings, exactly as packed.
            pBuyHero = Unpacker.Get_string();
            pSellHero = Unpacker.Get_string();
            cBuyMoneyTimes = Unpacker.Get_byte();
            lGodFoodTime = Unpacker.Get_int64();
            // lServerTime is the last field read, so UnpackedIndex ends just after it.
            lServerTime = Unpacker.Get_int64();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // Every number is printed in lowercase hex, for example nGold 1000 as "3e8," and
            // cLevel 10 as "a,". Strings are written as they are.
            res += login_id.ToString("x") + ",";
            res += acc_id + ",";
            res += nPoints.ToString("x") + ",";
            res += nFreePoints.ToString("x") + ",";
            res += nPointsSpend.ToString("x") + ",";
            res += nFreePointsSpend.ToString("x") + ",";
            res += nTotalPoints.ToString("x") + ",";
            res += nTotalFreePoints.ToString("x") + ",";
            res += nGold.ToString("x") + ",";
            res += nFriendPoint.ToString("x") + ",";
            res += nGodGiftPoint.ToString("x") + ",";
            // A byte formats to at most two hex digits, so cLevel 255 gives "ff,".
            res += cLevel.ToString("x") + ",";
            res += lExp.ToString("x") + ",";
            res += pName + ",";
            res += uFlag.ToString("x") + ",";
            res += pMessage + ",";
            res += uSpecialSkillID.ToString("x") + ",";
            res += pInviteID + ",";
            res += lDailyGiftTime.ToString("x") + ",";
            res += uDailyGiftID.ToString("x") + ",";
            res += uDailyGiftDay.ToString("x") + ",";
            res += pBuyHero + ",";
            res += pSellHero + ",";
            res += cBuyMoneyTimes.ToString("x") + ",";
            res += lGodFoodTime.ToString("x") + ",";
            res += lServerTime.ToString("x") + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds and keeps every current value, including the default cLevel of
            // 1.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }

            // Parsing runs in the same order as DefaultToString and stops at the first field that
            // fails. Fields before that point keep their parsed values, and later ones keep their
            // old values.
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseString(ref p, ref acc_id)) return false;
            if (!ParseInt(ref p, ref nPoints)) return false;
            if (!ParseInt(ref p, ref nFreePoints)) return false;
            if (!ParseInt(ref p, ref nPointsSpend)) return false;
            if (!ParseInt(ref p, ref nFreePointsSpend)) return false;
            if (!ParseInt(ref p, ref nTotalPoints)) return false;
            if (!ParseInt(ref p, ref nTotalFreePoints)) return false;
            if (!ParseInt(ref p, ref nGold)) return false;
            if (!ParseInt(ref p, ref nFriendPoint)) return false;
            if (!ParseInt(ref p, ref nGodGiftPoint)) return false;
            // The parser for the byte fields is picked to match their byte type.
            if (!ParseByte(ref p, ref cLevel)) return false;
            if (!ParseLong(ref p, ref lExp)) return false;
            if (!ParseString(ref p, ref pName)) return false;
            if (!ParseUInt(ref p, ref uFlag)) return false;
            if (!ParseString(ref p, ref pMessage)) return false;
            if (!ParseUInt(ref p, ref uSpecialSkillID)) return false;
            if (!ParseString(ref p, ref pInviteID)) return false;
            if (!ParseLong(ref p, ref lDailyGiftTime)) return false;
            if (!ParseUInt(ref p, ref uDailyGiftID)) return false;
            if (!ParseUInt(ref p, ref uDailyGiftDay)) return false;
            if (!ParseString(ref p, ref pBuyHero)) return false;
            if (!ParseString(ref p, ref pSellHero)) return false;
            if (!ParseByte(ref p, ref cBuyMoneyTimes)) return false;
            if (!ParseLong(ref p, ref lGodFoodTime)) return false;
            if (!ParseLong(ref p, ref lServerTime)) return false;
            return true;
        }
    };

    /// <summary>
    /// 英雄数据回应
    /// </summary>
    public class M2C_HeroData : ProtocolBase
    {
        /// <summary>
        /// 单个英雄数据
        /// </summary>
        public DB_HERO_DATA[] HeroData;
        /// <summary>
        /// 英雄冒险数据
        /// </summary>
        public DB_ADVANTUREAP_DATA[] HeroAdvantureData;
        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_HeroData()
        {
            // HeroData and HeroAdvantureData have no initializer, so both are null until they are
            // assigned or unpacked.
            ID = ProtocolID.M2C_HeroData;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere; both arrays end up in Data after the optional ID.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The two arrays are packed back to back. The receiver finds where the second begins
            // only by reading the first in full, so the unpack order must be the same.
            packer.PackArray(HeroData);
            packer.PackArray(HeroAdvantureData);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // The ID is read only when unpackID is true, matching how the sender packed.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // Each array is rebuilt by GetArray_ProtocolBase with its element type. Giving the
            // wrong type would misread the bytes of both arrays.
            HeroData = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
            HeroAdvantureData = Unpacker.GetArray_ProtocolBase<DB_ADVANTUREAP_DATA>();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // Each array's text from ArrayToString is followed by a comma, in the same order as
            // the binary form.
            res += ArrayToString(HeroData) + ",";
            res += ArrayToString(HeroAdvantureData) + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input is success with no change, so both arrays keep their current contents.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }

            // Both arrays are out arguments. If the first fails, the method returns before the
            // second call, so HeroAdvantureData keeps its earlier value.
            if (!ParseArray(ref p, out HeroData)) return false;
            if (!ParseArray(ref p, out HeroAdvantureData)) return false;
            return true;
        }
    };

    /// <summary>
    /// 关卡数据回应
    /// </summary>
    public class M2C_StageData : ProtocolBase
    {
        /// <summary>
        /// 关卡数据
        /// </summary>
        public DB_STAGE_DATA[] StageData;

        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_StageData()
        {
            // The single array StageData is null until it is assigned or unpacked.
            ID = ProtocolID.M2C_StageData;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere: optional ID, base members, then the stage array.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The array is the only member after the base class's, so the packed form is just
            // optional ID, base members, array.
            packer.PackArray(StageData);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex ends right after the stage array.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // A new array of DB_STAGE_DATA replaces StageData, built from the stream by
            // GetArray_ProtocolBase.
            StageData = Unpacker.GetArray_ProtocolBase<DB_STAGE_DATA>();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // The stage list's text is followed by a comma, as every field is in this format.
            res += ArrayToString(StageData) + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds and leaves StageData as it was.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }

            // StageData is assigned through out by this call whenever the method gets this far.
            if (!ParseArray(ref p, out StageData)) return false;
            return true;
        }
    };

    /// <summary>
    /// 符文数据回应
    /// </summary>
    public class M2C_RuneData : ProtocolBase
    {
        /// <summary>
        /// 符文数据
        /// </summary>
        public DB_RUNE_DATA[] RuneData;
        /// <summary>
        /// 地图编号
        /// </summary>
        public byte cMap = 0; 
        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_RuneData()
        {
            // RuneData is null until it is assigned; cMap starts at 0.
            ID = ProtocolID.M2C_RuneData;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere; the rune array and cMap end up in Data in that
            // order.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The rune array comes before cMap. The receiver can only reach cMap after consuming
            // the whole array, so both sides must keep this order.
            packer.PackArray(RuneData);
            packer.Pack_byte(cMap);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // The unpacker starts at the beginning of UnpackData, as in the other classes.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            RuneData = Unpacker.GetArray_ProtocolBase<DB_RUNE_DATA>();
            // cMap is read from the byte just after the array. If the array were read with the
            // wrong element type, this value would come from the wrong position.
            cMap = Unpacker.Get_byte();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            res += ArrayToString(RuneData) + ",";
            // cMap prints as hex, so map 12 appears as "c,".
            res += cMap.ToString("x") + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds with no change to RuneData or cMap.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }

            // If the array fails to parse, cMap is not attempted and keeps its earlier value.
            if (!ParseArray(ref p, out RuneData)) return false;
            if (!ParseByte(ref p, ref cMap)) return false;
            return true;
        }
    };

    /// <summary>
    /// 断开链接
    /// </summary>
    public class CMD_Disconnect : ProtocolBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CMD_Disconnect()
        {
            // Has no fields of its own. Its packed form is just the optional ID followed by
            // whatever the base class packs, and its text form is only the base section.
            ID = ProtocolID.CMD_Disconnect;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // With packID true and a base that packs nothing, Data holds only the four ID bytes.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Only the base class's members are written; the class adds none.
            base.PackMembers(ref packer);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            // Only base members are read, so UnpackedIndex ends where the base data ends.
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            // The result is either the empty string or "{...},", and there is nothing after the
            // braces.
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input is success, the normal case when the base prints nothing.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // Only the base section is checked. Any text after the first "}," is dropped or left
            // alone and never causes a failure.
            return true;
        }
    };

    /// <summary>
    /// 断开链接(回复)
    /// </summary>
    public class PRT_Disconnect : ProtocolBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PRT_Disconnect()
        {
            // Same shape as CMD_Disconnect with no fields of its own; the two differ in these
            // methods only by the ID set here.
            ID = ProtocolID.PRT_Disconnect;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Pack sequence: optional ID, then only the base class's members.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Nothing beyond the base class is written.
            base.PackMembers(ref packer);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex records where the base members ended.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            // An empty base text gives an empty result; otherwise it is wrapped as "{...},".
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true at once.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // Success depends only on the base parse when a brace section is present; otherwise
            // the method always returns true.
            return true;
        }
    };

    /// <summary>
    /// 服务器登陆
    /// </summary>
    public class LOGCMD_SVRLOGIN : ProtocolBase
    {
        /// <summary>
        /// 服务器编号
        /// </summary>
        public byte cSvrID = 0;
        /// <summary>
        /// 服务器类型
        /// </summary>
        public byte cSvrType = 0;
        /// <summary>
        /// IP地址
        /// </summary>
        public string pIP;
        /// <summary>
        /// 端口号
        /// </summary>
        public ushort wPort = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LOGCMD_SVRLOGIN()
        {
            // pIP has no initializer and is null on a new instance; cSvrID, cSvrType and wPort
            // start at 0.
            ID = ProtocolID.LOGCMD_SVRLOGIN;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere; the four fields follow the optional ID and base
            // members.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Order on the wire: two single bytes, the address string, then a 16-bit port.
            // UnpackMembers reads them back in the same order.
            packer.Pack_byte(cSvrID);
            packer.Pack_byte(cSvrType);
            packer.Pack_string(pIP);
            // The port is a 16-bit unsigned value, so it covers 0 to 65535.
            packer.Pack_uint16(wPort);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex ends just after the two port bytes.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            cSvrID = Unpacker.Get_byte();
            cSvrType = Unpacker.Get_byte();
            pIP = Unpacker.Get_string();
            // The 16-bit read mirrors Pack_uint16; a wider read would run past the end of this
            // message.
            wPort = Unpacker.Get_uint16();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // Bytes and the port are printed in hex, so cSvrID 3 gives "3," and port 8080 gives
            // "1f90,". pIP is written as it is.
            res += cSvrID.ToString("x") + ",";
            res += cSvrType.ToString("x") + ",";
            res += pIP + ",";
            res += wPort.ToString("x") + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds without changing any field, so pIP stays null on a new
            // instance.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // Fields are parsed in the order DefaultToString writes them, and the method returns
            // false at the first one that fails.
            if (!ParseByte(ref p, ref cSvrID)) return false;
            if (!ParseByte(ref p, ref cSvrType)) return false;
            if (!ParseString(ref p, ref pIP)) return false;
            // ParseUShort matches wPort's 16-bit type.
            if (!ParseUShort(ref p, ref wPort)) return false;
            return true;
        }
    };

    /// <summary>
    /// 服务器登陆(号)
    /// </summary>
    public class LOGPRT_SVRLOGIN : ProtocolBase
    {
        /// <summary>
        /// 是否回应
        /// </summary>
        public bool bAck = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LOGPRT_SVRLOGIN()
        {
            // The single flag bAck starts as false.
            ID = ProtocolID.LOGPRT_SVRLOGIN;
        }

        /// <summary>
        /// 标准打包
        /// </summary>
        /// <param name="packID">是否打包协议ID</param>
        public override void DefaultPack(bool packID)
        {
            // Same pack sequence as elsewhere; the flag follows the optional ID and base members.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        /// <summary>
        /// 打包成员
        /// </summary>
        /// <param name="packer">打包器</param>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The flag is written with Pack_boolean and read back with Get_boolean; the two must
            // stay paired.
            packer.Pack_boolean(bAck);
        }

        /// <summary>
        /// 标准解包
        /// </summary>
        /// <param name="UnpackData">解包数据</param>
        /// <param name="unpackID">是否解包协议ID</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // UnpackedIndex ends right after the flag.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 解包成员
        /// </summary>
        /// <param name="Unpacker">解包器</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // bAck is the only member this class reads after the base class's.
            bAck = Unpacker.Get_boolean();
        }

        /// <summary>
        /// 标注ToString
        /// </summary>
        /// <returns>协议的字符串表示</returns>
        public override string DefaultToString()
        {
            string res = base.DefaultToString();
            if (res != string.Empty)
                res = "{" + res + "},";
            // The flag prints as "1," or "0,", not as the words true or false. The + joins bind
            // tighter than ?:, so each branch already carries its comma.
            res += bAck ? "1" + "," : "0" + ",";
            return res;
        }

        /// <summary>
        /// 处理父类和基类
        /// </summary>
        /// <param name="p">分析的协议串</param>
        /// <returns>成功返回true，否则返回false</returns>
        public override bool DefaultParse(ref string p)
        {
            // Empty input succeeds and leaves bAck as it was.
            if (p == string.Empty)
                return true;

            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;

                int pos = p.IndexOf("},");
                if (pos >= 0)
                    p = p.Substring(pos + 2);
            }
            // The flag is read in the position DefaultToString gives it, after any base section.
            if (!ParseBool(ref p, ref bAck)) return false;
            return true;
        }
    };
}
