/*
 * Carries a 64-bit login id and a code string, converting them to and from a binary buffer and
 * comma-separated text in the order login_id then cardno, after the base fields. Its login_id is
 * numeric, unlike the string id in C2M_GetVitem, so the two byte layouts differ.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// M2A_GetVitem
    /// </summary>
    public class M2A_GetVitem : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // 礼包码
        public string cardno;

        public M2A_GetVitem()
        {
            ID = ProtocolID.M2A_GetVitem;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                // The message id leads the buffer only when packID is true, ahead of the base
                // fields.
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_int64(login_id);
            packer.Pack_string(cardno);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex marks the position after cardno.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
            cardno = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // login_id prints in lowercase hex, so 26 and code "X9" give "1a,X9,".
            Result += login_id.ToString("x") + ",";
            Result += cardno + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                // Empty input returns true with no field changed.
                return true;
            }

            // Base text in braces is parsed by the base class and then skipped through the first
            // "},".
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

            if (ParseLong(ref p, ref login_id) == false)
            {
                return false;
            }
            // A failure on cardno returns false after login_id has already been parsed.
            if (ParseString(ref p, ref cardno) == false)
            {
                return false;
            }

            return true;
        }
    }
}
