/*
 * Defines two messages, each a 64-bit login id followed by an account string, which differ only in
 * the ID their constructors set. Packing writes the base fields, then login_id, then account, and
 * unpacking reads them back in that order. The text form prints login_id in hex and account as is,
 * each followed by a comma, and DefaultParse reads them back in the same order.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// M2A_UpdateMyCardBilling
    /// </summary>
    public class M2A_UpdateMyCardBilling : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // my card 帳號
        public string account;

        public M2A_UpdateMyCardBilling()
        {
            ID = ProtocolID.M2A_UpdateMyCardBilling;
        }

        public override void DefaultPack(bool packID = false)
        {
            Network.BinaryPacker packer = new Network.BinaryPacker();
            if (packID == true)
            {
                // Only with packID true does the buffer start with the message id, which is what
                // separates this class's bytes from M2A_UpdatePPBilling's.
                packer.PackU32((UInt32)ID);
            }

            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }

        public override void PackMembers(ref Network.BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_int64(login_id);
            // account comes after login_id, so the reader must take login_id first to reach the
            // string.
            packer.Pack_string(account);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID = true)
        {
            Network.BinaryUnpacker unpacker = new Network.BinaryUnpacker(UnpackData);
            if (unpackID == true)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            this.UnpackMembers(ref unpacker);
            // UnpackedIndex holds the unpacker's position once account has been read.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref Network.BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
            account = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            Result += login_id.ToString("x") + ",";
            // account is appended without quoting or escaping; a null account adds just ",", and a
            // value containing commas puts those commas into the text unchanged.
            Result += account + ",";
            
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
                // The opening brace is removed, then the base class parses its own fields from p.
                p = p.Substring(1);

                if (false == base.DefaultParse(ref p))
                {
                    return false;
                }

                // Then everything through the first "}," is cut away, leaving p at login_id;
                // without a match, p is left where the base parse stopped.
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
            // A failure here returns false after login_id has already been parsed; nothing is
            // rolled back.
            if (ParseString(ref p, ref account) == false)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// M2A_UpdatePPBilling
    /// </summary>
    public class M2A_UpdatePPBilling : ProtocolBase
    {
        // 帳號Id
        public Int64 login_id;
        // 帳號
        public string account;

        public M2A_UpdatePPBilling()
        {
            // The only difference between this class and M2A_UpdateMyCardBilling is this ID.
            ID = ProtocolID.M2A_UpdatePPBilling;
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
            // Same field order as the class above: login_id, then account.
            packer.Pack_string(account);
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
            account = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string Result = base.DefaultToString();
            if (Result != string.Empty)
            {
                Result = "{" + Result + "},";
            }

            Result += login_id.ToString("x") + ",";
            // login_id prints as lowercase hex, so 4660 gives "1234,", while account is copied
            // into the text unchanged.
            Result += account + ",";

            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input is accepted with true and changes no field.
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
            if (ParseString(ref p, ref account) == false)
            {
                return false;
            }

            return true;
        }
    }
}
