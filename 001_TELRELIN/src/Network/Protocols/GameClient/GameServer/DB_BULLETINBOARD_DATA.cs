/*
 * Holds one board entry: a switch flag, a type, a picture file name and a message text. They are
 * packed as two ints and two strings after the base fields and read back in that order. Named
 * constants give the values 0 and 1 for the switch and for the type, but the pack, unpack and
 * parse code writes and reads any int without checking it against them.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// DB_BULLETINBOARD_DATA
    /// </summary>
    public class DB_BULLETINBOARD_DATA : ProtocolBase
    {
        // 開關關閉
        public const int nSwitchClose = 0;
        // 開關開啟
        public const int nSwitchOpen = 1;
        // 類型為訊息
        public const int nTypeMessage = 0;
        // 類型為圖片
        public const int nTypePic = 1;
        // 開關
        public int nSwitch;
        // 類型
        public int nType;
        // 圖片檔名稱
        public string picName;
        // 訊息內容
        public string message;

        public DB_BULLETINBOARD_DATA()
        {
            // The constructor sets the ID, which DefaultPack writes first only when packID is
            // true.
            ID = ProtocolID.DB_BULLETINBOARD_DATA;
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

            // nSwitch and nType go first as ints, then picName and message as strings;
            // UnpackMembers must keep this order.
            packer.Pack_int32(nSwitch);
            packer.Pack_int32(nType);
            packer.Pack_string(picName);
            packer.Pack_string(message);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex is the unpacker's position after message, the last field.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            nSwitch = Unpacker.Get_int32();
            nType = Unpacker.Get_int32();
            picName = Unpacker.Get_string();
            message = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // With nSwitch 1 and nType 1 the text so far is "1,1,"; picName and message then
            // follow unescaped, and a null one gives an empty field.
            Result += nSwitch.ToString("x") + ",";
            Result += nType.ToString("x") + ",";
            Result += picName + ",";
            Result += message + ",";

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

                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    // Everything through the first "}," after the base text is dropped, so p
                    // starts at nSwitch.
                    p = p.Substring(index + 2);
                }
            }

            if (ParseInt(ref p, ref nSwitch) == false)
            {
                return false;
            }
            if (ParseInt(ref p, ref nType) == false)
            {
                return false;
            }
            // The strings are parsed after both ints; a failure at any step returns false and
            // keeps the fields set so far.
            if (ParseString(ref p, ref picName) == false)
            {
                return false;
            }
            if (ParseString(ref p, ref message) == false)
            {
                return false;
            }

            return true;
        }
    }
}
