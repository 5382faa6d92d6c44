/*
 * Defines two messages with the same layout, a login id followed by an array of
 * DB_INAPPPURCHASE_DATA records, which differ only in the ID each constructor sets. Each converts
 * to and from a binary buffer through a packer or unpacker, with the base fields first. Each also
 * converts to and from comma-separated text, with numbers in hex and the array rendered by
 * ArrayToString. Because their field bytes are laid out the same way, only a leading ID written by
 * DefaultPack(true) tells the two apart in a buffer.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// A2M_UpdateMyCardBilling
    /// </summary>
    public class A2M_UpdateMyCardBilling : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // 回傳資料
        public DB_INAPPPURCHASE_DATA[] allInAppPurchaseDBData;

        public A2M_UpdateMyCardBilling()
        {
            ID = ProtocolID.A2M_UpdateMyCardBilling;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                // The id goes in front of everything else, ahead of the base fields, so a reader
                // must take it off with GetU32 before UnpackMembers runs.
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_int64(login_id);
            // The array is written after login_id, so UnpackMembers must read login_id before
            // calling GetArray_ProtocolBase with the same element type.
            packer.PackArray(allInAppPurchaseDBData);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex is set from the unpacker's position after the array, which marks where
            // this message's bytes end in UnpackData.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
            allInAppPurchaseDBData = Unpacker.GetArray_ProtocolBase<DB_INAPPPURCHASE_DATA>();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            Result += login_id.ToString("x") + ",";
            // login_id prints as lowercase hex, so 255 gives "ff,", and the array text from
            // ArrayToString gets its own trailing comma.
            Result += ArrayToString(allInAppPurchaseDBData) + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true at once, so both fields keep their earlier values.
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

            if (ParseLong(ref p, ref login_id) == false)
            {
                return false;
            }
            // ParseArray takes the array as an out argument, so the field is reassigned whenever
            // this call returns, even when it returns false.
            if (ParseArray(ref p, out allInAppPurchaseDBData) == false)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// A2M_UpdatePPBilling
    /// </summary>
    public class A2M_UpdatePPBilling : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // 回傳資料
        public DB_INAPPPURCHASE_DATA[] allInAppPurchaseDBData;

        public A2M_UpdatePPBilling()
        {
            // Same layout as A2M_UpdateMyCardBilling; only this ID differs.
            ID = ProtocolID.A2M_UpdatePPBilling;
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

            packer.Pack_int64(login_id);
            packer.PackArray(allInAppPurchaseDBData);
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

            login_id = Unpacker.Get_int64();
            allInAppPurchaseDBData = Unpacker.GetArray_ProtocolBase<DB_INAPPPURCHASE_DATA>();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            // Base text in braces comes first, so when the base part is filled in the output reads
            // "{...},ff,..." for login_id 255.
            Result += login_id.ToString("x") + ",";
            Result += ArrayToString(allInAppPurchaseDBData) + ",";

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

                // Everything up to and including the first "}," is skipped, which moves p onto
                // login_id.
                int index = p.IndexOf("},");
                if (index >= 0)
                {
                    p = p.Substring(index + 2);
                }
            }

            // Both fields are parsed in pack order, and the first failure returns false without
            // restoring login_id.
            if (ParseLong(ref p, ref login_id) == false)
            {
                return false;
            }
            if (ParseArray(ref p, out allInAppPurchaseDBData) == false)
            {
                return false;
            }

            return true;
        }
    }
}
