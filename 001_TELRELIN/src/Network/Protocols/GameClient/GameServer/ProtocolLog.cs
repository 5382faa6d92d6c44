/*
 * Defines ten game-server protocol messages: five log records and five messages for the
 * account-login flow. Each class derives from ProtocolBase and sets its ProtocolID in the
 * constructor. Each class also provides two matching round trips. DefaultPack and PackMembers
 * write the fields into a BinaryPacker and store the bytes in Data, and DefaultUnpack and
 * UnpackMembers read them back in the same order. DefaultToString and DefaultParse do the same
 * through a comma-separated text form. Base-class members always come first, so the field order
 * inside the four methods of a class must stay identical or the other side misreads every later
 * value.
 */
using System;
using System.Net.Sockets;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// 协议日志使用积分
    /// </summary>
    public class LOGCMD_MALL : ProtocolBase
    {
        /// <summary>
        /// This byte is the first field of the record's own layout, placed after the base members
        /// and, when packID is true, after the 32-bit ID.
        /// </summary>
        public byte cServer;                            // b 数据所来源的服务器号
        /// <summary>
        /// Held as a raw byte; nothing in this class checks it against the two request types named
        /// in the comment.
        /// </summary>
        public byte cType;                              // b 当前请求类型0普通user1mid方式购买
        public long login_id;                           // l 玩家标示
        /// <summary>
        /// Has no initializer, so it is null until it is assigned, unpacked or parsed.
        /// </summary>
        public string pName;                            // [MaxName]s 玩家名
        public uint uMallID;                            // u 物品的编号
        public int nPrice;                              // i 购买时的单价
        public uint uNum;                               // u 购买数量
        /// <summary>
        /// This is the second string in the layout; it sits between the purchase count and the four
        /// point totals.
        /// </summary>
        public string pAttr;                            // [Max_MallPresent_Desc_Size]s 额外赠送属性
        public int nSpendPoints;                        // i 花费的激活积分
        public int nSpendFreePoints;                    // i 花费的普通积分
        public int nPoints;                             // i 激活积分
        public int nFreePoints;                         // i 普通积分
        /// <summary>
        /// Packed, unpacked and printed like the other 64-bit fields; this class gives it no
        /// further meaning.
        /// </summary>
        public long lCheckID;                           // l  0
        public long lLogTime;                           // l  0

        public LOGCMD_MALL()
        {
            // DefaultPack writes this value as the leading identifier when called with packID
            // true, so it must be set before packing.
            ID = ProtocolID.LOGCMD_MALL;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // A new packer is created on every call, so Data is replaced rather than appended to.
            // With packID false, the buffer holds only the members, and the receiver must then
            // unpack with unpackID false.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            // Members follow the optional ID in the same order DefaultUnpack expects after it
            // reads or skips the ID.
            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base fields therefore sit ahead of cServer in the byte stream, which is exactly
            // where UnpackMembers reads them.
            base.PackMembers(ref packer);           // must call first!

            // Each Pack_ call below has a Get_ call at the same position in UnpackMembers. Adding,
            // removing or swapping one here without the same change there shifts every later
            // field.
            packer.Pack_byte(cServer);
            packer.Pack_byte(cType);
            packer.Pack_int64(login_id);
            packer.Pack_string(pName);
            packer.Pack_uint32(uMallID);
            packer.Pack_int32(nPrice);
            packer.Pack_uint32(uNum);
            packer.Pack_string(pAttr);
            packer.Pack_int32(nSpendPoints);
            packer.Pack_int32(nSpendFreePoints);
            packer.Pack_int32(nPoints);
            packer.Pack_int32(nFreePoints);
            packer.Pack_int64(lCheckID);
            packer.Pack_int64(lLogTime);

        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must match how the bytes were packed. Reading an ID from data packed
            // without one would treat the first 32 bits of the members as the ID and misalign
            // everything after it.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                // The ID read here overwrites the value set by the constructor, so afterwards ID
                // reflects the data rather than the class.
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // Bytes past the last field are not read; UnpackedIndex records where they would
            // begin.
            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // The reads mirror PackMembers one for one, and each type matches its writer, for
            // example Get_int64 for Pack_int64.
            cServer = Unpacker.Get_byte();
            cType = Unpacker.Get_byte();
            login_id = Unpacker.Get_int64();
            pName = Unpacker.Get_string();
            uMallID = Unpacker.Get_uint32();
            nPrice = Unpacker.Get_int32();
            uNum = Unpacker.Get_uint32();
            pAttr = Unpacker.Get_string();
            nSpendPoints = Unpacker.Get_int32();
            nSpendFreePoints = Unpacker.Get_int32();
            nPoints = Unpacker.Get_int32();
            nFreePoints = Unpacker.Get_int32();
            lCheckID = Unpacker.Get_int64();
            lLogTime = Unpacker.Get_int64();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // When the base text is non-empty, it is wrapped as {base}, so that DefaultParse can
            // detect it by the leading brace and skip it at the closing "},".
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            // Numbers are written in lowercase hex with no prefix. For example, cServer 10 becomes
            // "a,", and nPrice -1 becomes "ffffffff,", the 32-bit two's-complement digits. Every
            // field, the last included, ends with a comma.
            message += cServer.ToString("x") + ",";
			message += cType.ToString("x") + ",";
			message += login_id.ToString("x") + ",";
			// The two string fields are appended as they are, without any formatting.
			message += pName + ",";
			message += uMallID.ToString("x") + ",";
			message += nPrice.ToString("x") + ",";
			message += uNum.ToString("x") + ",";
			message += pAttr + ",";
			message += nSpendPoints.ToString("x") + ",";
			message += nSpendFreePoints.ToString("x") + ",";
			message += nPoints.ToString("x") + ",";
			message += nFreePoints.ToString("x") + ",";
			message += lCheckID.ToString("x") + ",";
			message += lLogTime.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text counts as success and leaves every field unchanged.
            if (p == string.Empty)
            {
                return true;
            }

            // A leading brace marks base text. The brace is dropped, the base parses its part, and
            // then everything up to and including the first "}," is skipped. If no "}," is found,
            // p stays where the base parser left it.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // p is passed by reference to each call, so the remaining text moves on to the next
            // field. The first failure returns false at once, and the fields after it keep their
            // previous values.
            if (!ParseByte(ref p, ref cServer))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cType))
            {
                return false;
            }
            if (!ParseLong(ref p, ref login_id))
            {
                return false;
            }
            if (!ParseString(ref p, ref pName))
            {
                return false;
            }
            if (!ParseUInt(ref p, ref uMallID))
            {
                return false;
            }
            if (!ParseInt(ref p, ref nPrice))
            {
                return false;
            }
            if (!ParseUInt(ref p, ref uNum))
            {
                return false;
            }
            if (!ParseString(ref p, ref pAttr))
            {
                return false;
            }
            if (!ParseInt(ref p, ref nSpendPoints))
            {
                return false;
            }
            if (!ParseInt(ref p, ref nSpendFreePoints))
            {
                return false;
            }
            if (!ParseInt(ref p, ref nPoints))
            {
                return false;
            }
            if (!ParseInt(ref p, ref nFreePoints))
            {
                return false;
            }
            if (!ParseLong(ref p, ref lCheckID))
            {
                return false;
            }
            if (!ParseLong(ref p, ref lLogTime))
            {
                return false;
            }
            // Text left after lLogTime is not inspected, so trailing content does not make the
            // result false.
            return true;
        }
    }

    /// <summary>
    /// 协议说话
    /// </summary>
    public class LOGCMD_TALK : ProtocolBase
    {
        /// <summary>
        /// Unlike LOGCMD_MALL, this record begins with the ID and time and puts the server byte
        /// last, so the two layouts cannot be read with each other's code.
        /// </summary>
        public long login_id;                           // l 角色ID
        public long lLogTime;                           // l 记录这条日志的时间
        public string pPlayerName;                      // [MaxName]s 玩家名字
        public string pArg;                             // [1024]s 说话内容
        public byte cServer;                            // b 哪一个服务器

        public LOGCMD_TALK()
        {
            // This identifier is written first by DefaultPack when packID is true.
            ID = ProtocolID.LOGCMD_TALK;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Uses the same scheme as the other messages here: an optional 32-bit ID, then the
            // base members, then this class's fields, with Data replaced on each call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // The order login_id, lLogTime, pPlayerName, pArg, cServer must match UnpackMembers
            // and DefaultParse exactly.
            packer.Pack_int64(login_id);
            packer.Pack_int64(lLogTime);
            packer.Pack_string(pPlayerName);
            packer.Pack_string(pArg);
            packer.Pack_byte(cServer);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // With unpackID false, the data must begin directly with the base members.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // The two 64-bit values are read before the strings, as PackMembers wrote them.
            login_id = Unpacker.Get_int64();
            lLogTime = Unpacker.Get_int64();
            pPlayerName = Unpacker.Get_string();
            pArg = Unpacker.Get_string();
            cServer = Unpacker.Get_byte();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text goes in braces first, so DefaultParse can find and skip it.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            // login_id 255 is written as "ff,", while both strings are copied in unchanged.
            message += login_id.ToString("x") + ",";
			message += lLogTime.ToString("x") + ",";
			message += pPlayerName + ",";
			message += pArg + ",";
			message += cServer.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true and leaves every field untouched.
            if (p == string.Empty)
            {
                return true;
            }

            // When present, base text is handed to the base parser, and the text through the first
            // "}," is then dropped.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // Parsing stops at the first field that fails, and the fields after it keep their
            // prior values.
            if (!ParseLong(ref p, ref login_id))
            {
                return false;
            }
            if (!ParseLong(ref p, ref lLogTime))
            {
                return false;
            }
            if (!ParseString(ref p, ref pPlayerName))
            {
                return false;
            }
            if (!ParseString(ref p, ref pArg))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cServer))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议动作
    /// </summary>
    public class LOGCMD_ACTION : ProtocolBase
    {
        /// <summary>
        /// Equals the initial length of lParam, which is three.
        /// </summary>
        public const byte MAX_DB_SIZE = 3;
        public long login_id;                           // l 角色ID
        public long lLogTime;                           // l 记录这条日志的时间
        /// <summary>
        /// A 16-bit signed value throughout: Pack_int16, Get_int16 and ParseShort.
        /// </summary>
        public short cActionType;                       // s 动作类型
        public string pPlayerName;                      // [MaxName]s 玩家名字
        /// <summary>
        /// Starts as three zeroed entries. UnpackMembers and DefaultParse both replace the whole
        /// array, so its length afterwards is whatever those calls produce, not necessarily three.
        /// </summary>
        public long[] lParam = new long[3];             // [MAX_DB_SIZE]l 附加的参数值
        public string pArg;                             // [512]s 附加参数
        public byte cServer;                            // b 哪一个服务器

        public LOGCMD_ACTION()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.LOGCMD_ACTION;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages; Data is rebuilt from scratch on each
            // call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            packer.Pack_int64(login_id);
            packer.Pack_int64(lLogTime);
            packer.Pack_int16(cActionType);
            packer.Pack_string(pPlayerName);
            // The array sits between the player name and pArg, and GetArray_int64 reads it back at
            // that same position.
            packer.PackArray(lParam);
            packer.Pack_string(pArg);
            packer.Pack_byte(cServer);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must agree with the packID used when the bytes were produced.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads follow PackMembers: two 64-bit values, the short, a string, the array, a
            // string and a byte.
            login_id = Unpacker.Get_int64();
            lLogTime = Unpacker.Get_int64();
            cActionType = Unpacker.Get_int16();
            pPlayerName = Unpacker.Get_string();
            // A new array from the unpacker is assigned here; the existing three-element array is
            // not filled in place.
            lParam = Unpacker.GetArray_int64();
            pArg = Unpacker.Get_string();
            cServer = Unpacker.Get_byte();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces ahead of this class's fields.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += login_id.ToString("x") + ",";
			message += lLogTime.ToString("x") + ",";
			// cActionType 258 is written as "102,".
			message += cActionType.ToString("x") + ",";
			message += pPlayerName + ",";
			// ArrayToString renders the whole array as one entry here, and DefaultParse reads it
			// back with ParseArray at the same position.
			message += ArrayToString(lParam) + ",";
			message += pArg + ",";
			message += cServer.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text is accepted without changing any field.
            if (p == string.Empty)
            {
                return true;
            }

            // When present, base text is stripped through the first "}," before this class's
            // fields are read.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            if (!ParseLong(ref p, ref login_id))
            {
                return false;
            }
            if (!ParseLong(ref p, ref lLogTime))
            {
                return false;
            }
            if (!ParseShort(ref p, ref cActionType))
            {
                return false;
            }
            if (!ParseString(ref p, ref pPlayerName))
            {
                return false;
            }
            // lParam is an out argument here, so by language rule it is reassigned whenever
            // ParseArray returns, even if it returns false. The ref fields before it do not work
            // this way.
            if (!ParseArray(ref p, out lParam))
            {
                return false;
            }
            if (!ParseString(ref p, ref pArg))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cServer))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议系统公告
    /// </summary>
    public class LOGCMD_SYSMSG : ProtocolBase
    {
        // 系统安告的分类枚举
        public enum	SYSTEMMSGTYPE
        {
            /// <summary>
            /// Values count up from 0 in declaration order, so SYS_ITEM is 3 and SYS_JOBEXP is 5.
            /// </summary>
            SYS_ALL = 0,            // 全体
		    SYS_BORADCAST,          // 广播
            SYS_AREA,               // 区域
            SYS_ITEM,               // 物品
            SYS_EXP,                // 经验
		    SYS_JOBEXP,             // 职业经验
        };

        public long lLogTime;                           // l 记录这条日志的时间
        /// <summary>
        /// Two server bytes travel in this record, this one right after the time and cServer at the
        /// end. They are packed separately and can differ.
        /// </summary>
        public byte cServerSender;                      // b 哪个服务器发送的公告
        /// <summary>
        /// Stored as a byte, not as SYSTEMMSGTYPE, so assigning an enum value needs a cast:
        /// (byte)SYSTEMMSGTYPE.SYS_AREA gives 2. Any byte value is packed and unpacked as it is.
        /// </summary>
        public byte cSystemMsgType;                     // b 系统公告的类型,详见SYSTEMMSGTYPE
        public string pContent;                         // [256]s 公告内容
        public byte cServer;                            // b 哪一个服务器

        public LOGCMD_SYSMSG()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.LOGCMD_SYSMSG;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages; a new buffer replaces Data on every call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // The order lLogTime, cServerSender, cSystemMsgType, pContent, cServer must match
            // UnpackMembers and DefaultParse.
            packer.Pack_int64(lLogTime);
            packer.Pack_byte(cServerSender);
            packer.Pack_byte(cSystemMsgType);
            packer.Pack_string(pContent);
            packer.Pack_byte(cServer);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must agree with the packID used when packing.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads mirror PackMembers in the same positions.
            lLogTime = Unpacker.Get_int64();
            cServerSender = Unpacker.Get_byte();
            cSystemMsgType = Unpacker.Get_byte();
            pContent = Unpacker.Get_string();
            cServer = Unpacker.Get_byte();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, comes first, wrapped in braces.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            // The time is printed as hex digits like every other number here, not as a readable
            // date.
            message += lLogTime.ToString("x") + ",";
			message += cServerSender.ToString("x") + ",";
			message += cSystemMsgType.ToString("x") + ",";
			message += pContent + ",";
			message += cServer.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true without touching any field.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is handed to the base parser, and p is then advanced past the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // A failing field ends parsing at once, and later fields keep their earlier values.
            if (!ParseLong(ref p, ref lLogTime))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cServerSender))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cSystemMsgType))
            {
                return false;
            }
            if (!ParseString(ref p, ref pContent))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cServer))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议记录在线人数
    /// </summary>
    public class ACCMD_LogOnline : ProtocolBase
    {
        /// <summary>
        /// This record has no strings or arrays, only the time, two bytes and a count.
        /// </summary>
        public long lLogTime;                           // l 记录这条日志的时间
        public byte cServer;                            // b 服务器
        public byte cSubset;							// b 分区号
        /// <summary>
        /// Unsigned 32-bit; a count of 1000 is printed as "3e8," by DefaultToString.
        /// </summary>
        public uint uNum;                               // u 在线人数

        public ACCMD_LogOnline()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.ACCMD_LogOnline;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages, with Data replaced on each call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // The time comes first, then the server byte and the cSubset byte, then the count;
            // UnpackMembers reads them in that order.
            packer.Pack_int64(lLogTime);
            packer.Pack_byte(cServer);
            packer.Pack_byte(cSubset);
            packer.Pack_uint32(uNum);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must match the packID used to build the bytes.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads follow PackMembers one for one.
            lLogTime = Unpacker.Get_int64();
            cServer = Unpacker.Get_byte();
            cSubset = Unpacker.Get_byte();
            uNum = Unpacker.Get_uint32();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces ahead of the four fields.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += lLogTime.ToString("x") + ",";
			message += cServer.ToString("x") + ",";
			message += cSubset.ToString("x") + ",";
			message += uNum.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and changes nothing.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is parsed by the base class and skipped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // Parsing stops at the first failing field, and the fields after it keep their
            // previous values.
            if (!ParseLong(ref p, ref lLogTime))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cServer))
            {
                return false;
            }
            if (!ParseByte(ref p, ref cSubset))
            {
                return false;
            }
            if (!ParseUInt(ref p, ref uNum))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议登陆
    /// </summary>
    public class C2A_Login : ProtocolBase
    {
        /// <summary>
        /// Every string field here starts as string.Empty, so a message built without setting some
        /// of them carries empty strings, not null, into packing and DefaultToString.
        /// </summary>
        public string pAccount = string.Empty;          // [MAX_NAMESIZE]s 用户名
        public string pPwd = string.Empty;              // [MAX_NAMESIZE]s 密码
        public string pTime = string.Empty;             // [34]s 时间
        public string pTicket = string.Empty;           // [1024]s 雅虎验证
        public string pVersionCheck = string.Empty;     // [MAX_MD5_BYTES32]s 	MD5验证
        public string pNotifyToken = string.Empty;     // [256]s iOS有效
        public byte notifyTokenPlatform;                // b (只对iOS有效 0 ios-normal 1 ios-UAT 2 android) 5

        public C2A_Login()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.C2A_Login;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages; the result replaces Data.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // C2A_LoginByInviteID packs these same seven fields in this same order before its two
            // extra strings, so the two layouts share that prefix.
            packer.Pack_string(pAccount);
            packer.Pack_string(pPwd);
            packer.Pack_string(pTime);
            packer.Pack_string(pTicket);
            packer.Pack_string(pVersionCheck);
            packer.Pack_string(pNotifyToken);
            packer.Pack_byte(notifyTokenPlatform);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must agree with the packID used when packing.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // The six strings are read before the platform byte, matching PackMembers.
            pAccount = Unpacker.Get_string();
            pPwd = Unpacker.Get_string();
            pTime = Unpacker.Get_string();
            pTicket = Unpacker.Get_string();
            pVersionCheck = Unpacker.Get_string();
            pNotifyToken = Unpacker.Get_string();
            notifyTokenPlatform = Unpacker.Get_byte();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces first.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            // The string fields are appended as they are; only notifyTokenPlatform is formatted,
            // as hex.
            message += pAccount + ",";
			message += pPwd + ",";
			message += pTime + ",";
			message += pTicket + ",";
			message += pVersionCheck + ",";
			message += pNotifyToken + ",";
			message += notifyTokenPlatform.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text counts as success and leaves every field as it was.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is handed to the base parser and stripped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // The fields are parsed in the order DefaultToString wrote them, and the first failure
            // returns false with the remaining fields unchanged.
            if (!ParseString(ref p, ref pAccount))
            {
                return false;
            }
            if (!ParseString(ref p, ref pPwd))
            {
                return false;
            }
            if (!ParseString(ref p, ref pTime))
            {
                return false;
            }
            if (!ParseString(ref p, ref pTicket))
            {
                return false;
            }
            if (!ParseString(ref p, ref pVersionCheck))
            {
                return false;
            }
            if (!ParseString(ref p, ref pNotifyToken))
            {
                return false;
            }
            if (!ParseByte(ref p, ref notifyTokenPlatform))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议通知MAP将角色状态转为离线
    /// </summary>
    public class A2M_UpdateMapCharacterTable : ProtocolBase
    {
        /// <summary>
        /// Has no initializer, so it is null until it is assigned, unpacked or parsed.
        /// </summary>
        public string oldAccount;                       // username
        /// <summary>
        /// An unsigned 64-bit value: Pack_uint64, Get_uint64 and ParseULong all use the unsigned
        /// type, so values above long.MaxValue round-trip without a sign change.
        /// </summary>
        public ulong EndPointID;                        // ConnID

        public A2M_UpdateMapCharacterTable()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.A2M_UpdateMapCharacterTable;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages, with Data rebuilt on each call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // The string comes before the 64-bit value, and UnpackMembers reads them in that
            // order.
            packer.Pack_string(oldAccount);
            packer.Pack_uint64(EndPointID);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must match the packID used when the bytes were made.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Mirrors PackMembers exactly.
            oldAccount = Unpacker.Get_string();
            EndPointID = Unpacker.Get_uint64();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces ahead of this class's two fields.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += oldAccount + ",";
			// EndPointID 4096 is written as "1000,".
			message += EndPointID.ToString("x") + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true without changing either field.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is parsed by the base class and skipped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // A failure in the account string stops parsing before EndPointID is read.
            if (!ParseString(ref p, ref oldAccount))
            {
                return false;
            }
            if (!ParseULong(ref p, ref EndPointID))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议登陆
    /// </summary>
    public class A2C_Login : ProtocolBase
    {
        /// <summary>
        /// The two unsigned 32-bit values are packed ahead of the array.
        /// </summary>
        public uint uAccountID;
        public uint uAct;        // 当前权限
        /// <summary>
        /// Has no initializer, so it is null until assigned. UnpackMembers and DefaultParse each
        /// assign a whole new array.
        /// </summary>
        public uint[] uEntryServers;     // 自己有角色的服务器

        public A2C_Login()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.A2C_Login;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages; Data is replaced on each call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            packer.Pack_uint32(uAccountID);
            packer.Pack_uint32(uAct);
            // The array is the last field, and GetArray_uint32 reads it back in the same final
            // position.
            packer.PackArray(uEntryServers);

        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must agree with the packID used at packing time.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads the two numbers and then the array, in PackMembers order.
            uAccountID = Unpacker.Get_uint32();
            uAct = Unpacker.Get_uint32();
			uEntryServers = Unpacker.GetArray_uint32();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, comes first inside braces.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += uAccountID.ToString("x") + ",";
			message += uAct.ToString("x") + ",";
			// The whole array is rendered as a single comma-terminated entry, and DefaultParse
			// reads it back with ParseArray.
			message += ArrayToString(uEntryServers) + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text is accepted without changing any field.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is parsed by the base class and dropped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            if (!ParseUInt(ref p, ref uAccountID))
            {
                return false;
            }
            if (!ParseUInt(ref p, ref uAct))
            {
                return false;
            }
            // uEntryServers is an out argument, so ParseArray always reassigns it when it returns,
            // whether the result is true or false.
            if (!ParseArray(ref p, out uEntryServers))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议登陆成功，准备进入游戏World
    /// </summary>
    public class A2C_EntryWorld : ProtocolBase
    {
        /// <summary>
        /// This 64-bit value is the first field after the base members.
        /// </summary>
        public long login_id;                           // 玩家标示
        public string pIP;                              // 将进入world IP
        /// <summary>
        /// 16-bit unsigned; port 8080 is written as "1f90," by DefaultToString and read back by
        /// ParseUShort.
        /// </summary>
        public ushort wPort;                            // 端口
        public string pAccount;                         // 统一账号
        /// <summary>
        /// Only this string has an initializer; pIP and pAccount start as null.
        /// </summary>
        public string pOldAccount = string.Empty;       // 账号

        public A2C_EntryWorld()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.A2C_EntryWorld;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages, with Data replaced on each call.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // The order login_id, pIP, wPort, pAccount, pOldAccount must match UnpackMembers and
            // DefaultParse.
            packer.Pack_int64(login_id);
            packer.Pack_string(pIP);
            packer.Pack_uint16(wPort);
            packer.Pack_string(pAccount);
            packer.Pack_string(pOldAccount);

        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must match the packID used when the bytes were built.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads mirror PackMembers, with the port taken as an unsigned 16-bit value between
            // the two strings.
            login_id = Unpacker.Get_int64();
            pIP = Unpacker.Get_string();
            wPort = Unpacker.Get_uint16();
            pAccount = Unpacker.Get_string();
            pOldAccount = Unpacker.Get_string();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces first.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += login_id.ToString("x") + ",";
			message += pIP + ",";
			message += wPort.ToString("x") + ",";
			message += pAccount + ",";
			message += pOldAccount + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and leaves every field unchanged.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is handed to the base parser and skipped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // Parsing stops at the first failing field, and the fields after it keep their prior
            // values.
            if (!ParseLong(ref p, ref login_id))
            {
                return false;
            }
            if (!ParseString(ref p, ref pIP))
            {
                return false;
            }
            if (!ParseUShort(ref p, ref wPort))
            {
                return false;
            }
            if (!ParseString(ref p, ref pAccount))
            {
                return false;
            }
            if (!ParseString(ref p, ref pOldAccount))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 协议登陆
    /// </summary>
    public class C2A_LoginByInviteID : ProtocolBase
    {
        /// <summary>
        /// As in C2A_Login, every string field here starts as string.Empty rather than null.
        /// </summary>
        public string pAccount = string.Empty;          // [MAX_NAMESIZE]s 用户名
        public string pPwd = string.Empty;              // [MAX_NAMESIZE]s 密码
        public string pTime = string.Empty;             // [34]s 时间
        public string pTicket = string.Empty;           // [1024]s 雅虎验证
        public string pVersionCheck = string.Empty;     // [MAX_MD5_BYTES32]s 	MD5验证
        public string pNotifyToken = string.Empty;      // [256]s iOS有效
        public byte notifyTokenPlatform;                // b (只对iOS有效 0 ios-normal 1 ios-UAT 2 android) 5
        /// <summary>
        /// The two invite fields come after notifyTokenPlatform in all four methods, so a reader
        /// has to consume the seven login fields first.
        /// </summary>
        public string pInviteID = string.Empty;         // [MAX_INVITEID]s 邀请号
        public string pPassword = string.Empty;         // [MAX_INVITEPWD]s 密码

        public C2A_LoginByInviteID()
        {
            // DefaultPack writes this identifier first when packID is true.
            ID = ProtocolID.C2A_LoginByInviteID;
        }

        // Pack the message and Setup to ProtocolBase::Data        
        public override void DefaultPack(bool packID)
        {
            // Same packing scheme as the other messages; the result replaces Data.
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)ID);
            }

            PackMembers(ref packer);

            Data = packer.GetBuffer();
        }

        // Pack data members
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);           // must call first!

            // These first seven writes match C2A_Login's PackMembers field for field.
            packer.Pack_string(pAccount);
            packer.Pack_string(pPwd);
            packer.Pack_string(pTime);
            packer.Pack_string(pTicket);
            packer.Pack_string(pVersionCheck);
            packer.Pack_string(pNotifyToken);
            packer.Pack_byte(notifyTokenPlatform);
            // The invite strings are appended after the platform byte and read back in the same
            // place by UnpackMembers.
            packer.Pack_string(pInviteID);
            packer.Pack_string(pPassword);
        }


        // Unpack the message from ProtocolBase::Data
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            // unpackID must agree with the packID used when packing.
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            UnpackedIndex = unpacker.Index;           // save the unpacked size

        }

        // Unpack  data members
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);           // must call first!

            // Reads follow PackMembers, and the seven login fields come before the invite fields.
            pAccount = Unpacker.Get_string();
            pPwd = Unpacker.Get_string();
            pTime = Unpacker.Get_string();
            pTicket = Unpacker.Get_string();
            pVersionCheck = Unpacker.Get_string();
            pNotifyToken = Unpacker.Get_string();
            notifyTokenPlatform = Unpacker.Get_byte();
            pInviteID = Unpacker.Get_string();
            pPassword = Unpacker.Get_string();
        }

        // To Readable String
        public override string DefaultToString()
        {
            // Base text, if any, is wrapped in braces ahead of the nine fields.
            string message = base.DefaultToString();
            if (message != string.Empty)
            {
                message = "{" + message + "},";
            }
            message += pAccount + ",";
			message += pPwd + ",";
			message += pTime + ",";
			message += pTicket + ",";
			message += pVersionCheck + ",";
			message += pNotifyToken + ",";
			// Only this byte is formatted, as hex; the strings around it are appended as they are.
			message += notifyTokenPlatform.ToString("x") + ",";
			message += pInviteID + ",";
			message += pPassword + ",";
            return message;
        }

        // Write to struct from pszMsg
        public override bool DefaultParse(ref string p)
        {
            // Empty input counts as success and changes nothing.
            if (p == string.Empty)
            {
                return true;
            }

            // Base text is parsed by the base class and stripped through the first "},".
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                {
                    return false;
                }
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // The first seven parses follow C2A_Login's order, so text from either class begins
            // with the same fields.
            if (!ParseString(ref p, ref pAccount))
            {
                return false;
            }
            if (!ParseString(ref p, ref pPwd))
            {
                return false;
            }
            if (!ParseString(ref p, ref pTime))
            {
                return false;
            }
            if (!ParseString(ref p, ref pTicket))
            {
                return false;
            }
            if (!ParseString(ref p, ref pVersionCheck))
            {
                return false;
            }
            if (!ParseString(ref p, ref pNotifyToken))
            {
                return false;
            }
            if (!ParseByte(ref p, ref notifyTokenPlatform))
            {
                return false;
            }
            // The invite fields are parsed last, matching their position in DefaultToString.
            if (!ParseString(ref p, ref pInviteID))
            {
                return false;
            }
            if (!ParseString(ref p, ref pPassword))
            {
                return false;
            }
            // Text remaining after pPassword is not examined.
            return true;
        }
    }
}
