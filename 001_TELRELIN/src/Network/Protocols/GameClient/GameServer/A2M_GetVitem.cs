/*
 * Holds a login id, a result code and five item data ids, and turns them into a binary buffer and
 * back, or into comma-separated hex text and back. The Default methods create the packer, the
 * unpacker or the text, then call the Members methods or the base class, which put the base fields
 * first and this class's seven fields after them in one fixed order. Packing, unpacking, printing
 * and parsing must all keep that same order.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// A2M_GetVitem
    /// </summary>
    public class A2M_GetVitem : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // 回傳值 0:正確,1:已經領過,2:礼包码格式错误
        public int result;
        // 装备1
        public int item1DataID;
        // 装备2
        public int item2DataID;
        // 装备3
        public int item3DataID;
        // 装备4
        public int item4DataID;
        // 装备5
        public int item5DataID;

        public A2M_GetVitem()
        {
            ID = ProtocolID.A2M_GetVitem;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            // packID defaults to false but DefaultUnpack's unpackID defaults to true, so a buffer
            // from DefaultPack() with no argument has to be read with unpackID false, or the start
            // of the base fields would be read as the id.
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

            // The five item ids follow result in slot order, and UnpackMembers reads them back in
            // exactly this sequence.
            packer.Pack_int64(login_id);
            packer.Pack_int32(result);
            packer.Pack_int32(item1DataID);
            packer.Pack_int32(item2DataID);
            packer.Pack_int32(item3DataID);
            packer.Pack_int32(item4DataID);
            packer.Pack_int32(item5DataID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex records the unpacker's position after the last field, which is how
            // much of UnpackData this message used.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
            result = Unpacker.Get_int32();
            item1DataID = Unpacker.Get_int32();
            item2DataID = Unpacker.Get_int32();
            item3DataID = Unpacker.Get_int32();
            item4DataID = Unpacker.Get_int32();
            item5DataID = Unpacker.Get_int32();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // Numbers print as lowercase hex with a trailing comma: result 2 and item1DataID 4096
            // give "2,1000,", and a login_id of -1 gives "ffffffffffffffff,".
            Result += login_id.ToString("x") + ",";
            Result += result.ToString("x") + ",";
            Result += item1DataID.ToString("x") + ",";
            Result += item2DataID.ToString("x") + ",";
            Result += item3DataID.ToString("x") + ",";
            Result += item4DataID.ToString("x") + ",";
            Result += item5DataID.ToString("x") + ",";

            return Result;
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

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                // Once the base fields are parsed, text up to and including the first "}," is
                // dropped; if there is none, p stays as the base parse left it.
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            if (ParseLong(ref p, ref login_id) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref result) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref item1DataID) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref item2DataID) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref item3DataID) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref item4DataID) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref item5DataID) == false)
            {
                return false;
            }

            return true;
        }
    }
}
