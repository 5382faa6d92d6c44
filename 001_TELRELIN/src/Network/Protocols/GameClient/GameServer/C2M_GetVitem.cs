/*
 * Carries a login id and a code, both as strings. They are packed after the base fields in that
 * order and read back in the same order, from bytes or from comma-separated text.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// C2M_GetVitem
    /// </summary>
    public class C2M_GetVitem : ProtocolBase
    {
        // 帳號Id
        public string login_id;
        // 礼包码
        public string cardno;

        public C2M_GetVitem()
        {
            ID = ProtocolID.C2M_GetVitem;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                // The id is written ahead of the base fields only when packID is true;
                // DefaultUnpack reads it by default, so the two calls must agree.
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_string(login_id);
            // cardno follows login_id, so UnpackMembers must read both strings in this order.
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
            // UnpackedIndex is taken after cardno, the last field read.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_string();
            cardno = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // Both strings are appended raw with a trailing comma, and null values turn into empty
            // fields, so a null login_id and cardno "A1" give ",A1,".
            Result += login_id + ",";
            Result += cardno + ",";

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
                    p = p.Substring(index + 2);
                }
            }

            if (ParseString(ref p, ref login_id) == false)
            {
                return false;
            }
            // If cardno fails to parse, false comes back with login_id already set.
            if (ParseString(ref p, ref cardno) == false)
            {
                return false;
            }

            return true;
        }
    }
}
