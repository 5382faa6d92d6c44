
/*
 * A rune-fetch request and two replies. C2M_FindRuneX10 carries a string login_id. M2C_FindRune
 * returns one DB_RUNE_DATA record between two flag bytes, and M2C_FindRuneX10 returns an array of
 * such records between the same pair of flag bytes. Each class sets its ProtocolID in the
 * constructor. DefaultPack and DefaultUnpack handle an optional 32-bit ID prefix and hand the
 * fields to PackMembers and UnpackMembers. DefaultToString and DefaultParse give a comma-separated
 * text form that is read back in the same field order. Nested rune records are packed without
 * their own ID.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region civil war
    /// <summary>
    /// 协议名:C2M_FindRuneX10
    /// 功能:请求获得符文数据
    /// </summary>
    public class C2M_FindRuneX10 : ProtocolBase
    {
        /// <summary>
        /// 玩家id
        /// </summary>
        public string login_id;

        /// <summary>
        /// 构造函数
        /// </summary>
        public C2M_FindRuneX10()
        {
            // DefaultPack writes this tag when packID is true. DefaultUnpack overwrites it when
            // unpackID is true.
            ID = ProtocolID.C2M_FindRuneX10;
        }

        /// <summary>
        /// 打包
        /// </summary>
        /// <param name="packID">打包用的id</param>
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            // The sender's packID and the receiver's unpackID must agree, or the ID bytes are read
            // as string data.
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
            // login_id is a string here, unlike the long login_id in the account-change messages.
            // Pack_string and Get_string must stay a matched pair.
            packer.Pack_string(login_id);
        }

        /// <summary>
        /// 拆包
        /// </summary>
        /// <param name="UnpackData">用来拆包的数据</param>
        /// <param name="unpackID">用来拆包用的id</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();

            UnpackMembers(ref unpacker);

            // UnpackedIndex holds the reader position after login_id, the only field of this
            // class.
            UnpackedIndex = unpacker.Index;
        }

        /// <summary>
        /// 拆包
        /// </summary>
        /// <param name="Unpacker">用来拆包的包</param>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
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
            // The string is inserted as-is rather than as hex. A null login_id yields just ","
            // because C# concatenation treats null as empty.
            str += login_id + ",";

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

                // Skips to just after the first "}," that ends the base block, so ParseString
                // starts at login_id.
                int Index_Temp = p.IndexOf("},");
                if (Index_Temp >= 0)
                    p = p.Substring(Index_Temp + 2);
            }

            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }

    }

    /// <summary>
    /// 协议名:M2C_FindRune
    /// 功能:返回获得符文数据
    /// </summary>
    public class M2C_FindRune : ProtocolBase
    {
        /// <summary>
        /// 是否还有后续相同协议 0--没有,以后也没有了,直接提交; 0x1--有,这一包提交 0x2--有,但告诉客户端先不要提交.因为已经超过每包最大值了,要分包
        /// </summary>
        public byte cMap;

        /// <summary>
        /// A single rune record packed between cMap and cEndMap.
        /// </summary>
        public DB_RUNE_DATA GetRune;

        /// <summary>
        /// 是否还有后续相同协议  0--这个还没搞定,但要先提交; 0x10--这个执行结束了,但把已经达到最大值的先提交
        /// </summary>
        public byte cEndMap;

        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_FindRune()
        {
            ID = ProtocolID.M2C_FindRune;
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
            packer.Pack_byte(cMap);
            // The record is nested without its own protocol ID (false). UnpackMembers also passes
            // false to GetProtocolBase, and the two must agree or the record's fields shift.
            packer.PackProtocolBase(GetRune,false);
            packer.Pack_byte(cEndMap);
        }

        /// <summary>
        /// 拆包
        /// </summary>
        /// <param name="UnpackData">用来拆包的数据</param>
        /// <param name="unpackID">用来拆包用的id</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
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
            cMap = Unpacker.Get_byte();
            // Reads the nested record in the same slot and with the same no-ID setting used when
            // packing.
            GetRune = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
            cEndMap = Unpacker.Get_byte();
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
            str += cMap.ToString("x") + ",";
            // GetRune must be non-null here, because calling ToString on null throws. Its text is
            // wrapped in braces and followed by a comma.
            str += "{" + GetRune.ToString() + "},";
            str += cEndMap.ToString("x") + ",";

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

            if (!ParseByte(ref p, ref cMap)) return false;
            // GetRune is an out argument, so ParseProtocol always assigns it when it returns,
            // replacing the previous reference even when the parse fails.
            if (!ParseProtocol(ref p, out GetRune)) return false;
            if (!ParseByte(ref p, ref cEndMap)) return false;

            return true;
        }

    }
    
    /// <summary>
    /// 协议名:M2C_FindRuneX10
    /// 功能:返回获得符文数据
    /// </summary>
    public class M2C_FindRuneX10 : ProtocolBase
    {
        /// <summary>
        /// Flag byte packed before the rune array, in the same slot and with the same type as cMap
        /// in M2C_FindRune.
        /// </summary>
        public byte cMap;

        /// <summary>
        /// Array of rune records. PackArray writes it and GetArray_ProtocolBase reads it back in
        /// UnpackMembers.
        /// </summary>
        public DB_RUNE_DATA[] GetRune;

        /// <summary>
        /// Flag byte packed after the array, matching cEndMap in M2C_FindRune.
        /// </summary>
        public byte cEndMap;

        /// <summary>
        /// 构造函数
        /// </summary>
        public M2C_FindRuneX10()
        {
            ID = ProtocolID.M2C_FindRuneX10;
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
            packer.Pack_byte(cMap);
            // The array sits between the two flag bytes. How its element count is encoded is left
            // to PackArray and GetArray_ProtocolBase, which must stay a matched pair.
            packer.PackArray(GetRune);
            packer.Pack_byte(cEndMap);
        }

        /// <summary>
        /// 拆包
        /// </summary>
        /// <param name="UnpackData">用来拆包的数据</param>
        /// <param name="unpackID">用来拆包用的id</param>
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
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
            cMap = Unpacker.Get_byte();
            // Reads the array in the slot where PackArray wrote it, after cMap and before cEndMap.
            GetRune = Unpacker.GetArray_ProtocolBase<DB_RUNE_DATA>();
            cEndMap = Unpacker.Get_byte();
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
            str += cMap.ToString("x") + ",";
            // ArrayToString formats the records, followed by a comma. ParseArray reads that text
            // back in DefaultParse.
            str += ArrayToString(GetRune) + ",";
            str += cEndMap.ToString("x") + ",";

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

            if (!ParseByte(ref p, ref cMap)) return false;
            // ParseArray assigns GetRune through out, replacing any earlier array. A failure stops
            // before cEndMap is parsed.
            if (!ParseArray(ref p, out GetRune)) return false;
            if (!ParseByte(ref p, ref cEndMap)) return false;

            return true;
        }

    }
    #endregion
}
