/*
 * Defines four messages. The first has a string login id; the second has a notify flag, an array
 * of DB_BULLETINBOARD_DATA entries and a 64-bit time; the third has two bytes; the fourth has a
 * 64-bit unsigned id and an array of the same entries. Every class follows the same scheme:
 * DefaultPack and DefaultUnpack wrap a packer or unpacker around PackMembers or UnpackMembers,
 * base fields first, and DefaultToString and DefaultParse mirror that order in comma-separated
 * text. Fields must appear in the same order in all four methods of a class, since nothing in the
 * bytes or the text names them.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// C2M_RequestSystemMessage
    /// </summary>
    public class C2M_RequestSystemMessage : ProtocolBase
    {
        // 使用者ID	
        public string login_id;

        public C2M_RequestSystemMessage()
        {
            // The constructor sets the ID that DefaultPack(true) writes at the front and
            // DefaultUnpack reads back by default.
            ID = ProtocolID.C2M_RequestSystemMessage;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // login_id is the only field after the base ones.
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // A null login_id adds just a comma; otherwise the value is copied into the text
            // unchanged.
            Result += login_id + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true at once and leaves login_id unchanged.
            if (p == string.Empty)
            {
                return true;
            }

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // ParseString is the only field step, so its result decides the return value once any
            // base part has parsed.
            if (ParseString(ref p, ref login_id) == false)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// M2C_RequestSystemMessage
    /// </summary>
    public class M2C_RequestSystemMessage : ProtocolBase
    {
        // 是否推播
        public bool isNotify;
        // 訊息關閉或開啟
        public DB_BULLETINBOARD_DATA[] allBulletinBoardDbData;
        // 本次訊息取回時間
        public long systemMessageTime;

        public M2C_RequestSystemMessage()
        {
            ID = ProtocolID.M2C_RequestSystemMessage;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            // A buffer packed with the default packID of false carries no message id, so it must
            // be unpacked with unpackID false.
            if (packID == true)
            {
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // The flag, the entry array and the time are packed in this order, and UnpackMembers
            // reads them in the same order to stay aligned.
            packer.Pack_boolean(isNotify);
            packer.PackArray(allBulletinBoardDbData);
            packer.Pack_int64(systemMessageTime);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex marks where reading stopped, just after systemMessageTime.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            isNotify = Unpacker.Get_boolean();
            // GetArray_ProtocolBase is given DB_BULLETINBOARD_DATA, the same element type that was
            // packed.
            allBulletinBoardDbData = Unpacker.GetArray_ProtocolBase<DB_BULLETINBOARD_DATA>();
            systemMessageTime = Unpacker.Get_int64();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // Each branch of the conditional is its own concatenation, so true gives "1," and
            // false gives "0,", rather than the words True or False.
            Result += isNotify ? "1" + "," : "0" + ",";
            Result += ArrayToString(allBulletinBoardDbData) + ",";
            // The time prints in lowercase hex; for example, 1000 gives "3e8,".
            Result += systemMessageTime.ToString("x") + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true and leaves all three fields as they were.
            if (p == string.Empty)
            {
                return true;
            }

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                // The base part ends at the first "},"; everything through it is cut, so p starts
                // at the flag.
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            if (ParseBool(ref p, ref isNotify) == false)
            {
                return false;
            }
            // ParseArray assigns the array through out, so allBulletinBoardDbData is replaced
            // whenever it returns, even when the method then returns false.
            if (ParseArray(ref p, out allBulletinBoardDbData) == false)
            {
                return false;
            }
            if (ParseLong(ref p, ref systemMessageTime) == false)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// M2A_RequestSystemMessage
    /// </summary>
    public class M2A_RequestSystemMessage : ProtocolBase
    {
        // 區域編號
        public byte cSubset;
        // 遊戲伺服器編號
        public byte cServer;

        public M2A_RequestSystemMessage()
        {
            ID = ProtocolID.M2A_RequestSystemMessage;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // The two single bytes follow the base fields, cSubset first.
            packer.Pack_byte(cSubset);
            packer.Pack_byte(cServer);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                // The id is read first by default; with a buffer packed without it, this read
                // would consume field bytes and throw off cSubset and cServer.
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex ends just past cServer.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            cSubset = Unpacker.Get_byte();
            cServer = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // Bytes print as lowercase hex without padding, so cSubset 10 and cServer 255 give
            // "a,ff,".
            Result += cSubset.ToString("x") + ",";
            Result += cServer.ToString("x") + ",";
            
            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                // Empty input returns true and leaves both bytes unchanged.
                return true;
            }

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // Each byte is parsed in pack order; a failure on cServer returns false with cSubset
            // already set.
            if (ParseByte(ref p, ref cSubset) == false)
            {
                return false;
            }
            if (ParseByte(ref p, ref cServer) == false)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// A2M_RequestSystemMessage
    /// </summary>
    public class A2M_RequestSystemMessage : ProtocolBase
    {
        // 平台識別Id
        public UInt64 EndPointID;
        // 訊息關閉或開啟
        public DB_BULLETINBOARD_DATA[] allBulletinBoardDbData;

        public A2M_RequestSystemMessage()
        {
            ID = ProtocolID.A2M_RequestSystemMessage;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                // The id goes ahead of the base fields, and only when packID is true.
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // EndPointID is packed as an unsigned 64-bit value, then the entry array; Get_uint64
            // and GetArray_ProtocolBase read them back in that order.
            packer.Pack_uint64(EndPointID);
            packer.PackArray(allBulletinBoardDbData);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex records the position after the array.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            EndPointID = Unpacker.Get_uint64();
            allBulletinBoardDbData = Unpacker.GetArray_ProtocolBase<DB_BULLETINBOARD_DATA>();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // EndPointID prints in lowercase hex as an unsigned value, so its largest value gives
            // "ffffffffffffffff,"; the array text comes from ArrayToString.
            Result += EndPointID.ToString("x") + ",";
            Result += ArrayToString(allBulletinBoardDbData) + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                // Empty input returns true, leaving EndPointID and the array unchanged.
                return true;
            }

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                // Text through the first "}," is dropped, leaving p at EndPointID.
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // ParseULong reads the id and ParseArray the entries; the first failure returns false.
            if (ParseULong(ref p, ref EndPointID) == false)
            {
                return false;
            }
            // The out argument means the array field is reassigned whenever this call returns,
            // even on failure.
            if (ParseArray(ref p, out allBulletinBoardDbData) == false)
            {
                return false;
            }

            return true;
        }
    }
}
