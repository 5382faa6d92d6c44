/*
 * Defines two messages that each carry a single login id as a string, differing only in the ID set
 * by their constructors. The id goes into a buffer as one string after the base fields and comes
 * back the same way. In text form it is appended as is with a trailing comma and read back by
 * ParseString. Unlike the M2A and A2M billing messages, login_id here is a string, so these byte
 * layouts do not match theirs.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    using System;

    /// <summary>
    /// C2M_UpdateMyCardBilling
    /// </summary>
    public class C2M_UpdateMyCardBilling : ProtocolBase
    {
        // 帳號Id
        public string login_id;

        public C2M_UpdateMyCardBilling()
        {
            // This ID is written at the front of the buffer only by DefaultPack(true), and read
            // back only when DefaultUnpack keeps its default unpackID of true.
            ID = ProtocolID.C2M_UpdateMyCardBilling;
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

            // The string is the sole field after the base ones, so a reader must call Get_string
            // exactly once after the base fields.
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
            // UnpackedIndex ends up at the position just past the string.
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

            // A null login_id becomes an empty field, giving just ","; the value is not escaped,
            // so any commas in it stay in the text.
            Result += login_id + ",";
            
            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                return true;
            }

            // A leading '{' means base text was written; it is stripped, parsed by the base class
            // and skipped through the first "},".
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

            return true;
        }
    }

    /// <summary>
    /// C2M_UpdatePPBilling
    /// </summary>
    public class C2M_UpdatePPBilling : ProtocolBase
    {
        // 帳號Id
        public string login_id;

        public C2M_UpdatePPBilling()
        {
            // Same layout as C2M_UpdateMyCardBilling; only this ID differs.
            ID = ProtocolID.C2M_UpdatePPBilling;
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

            // Only login_id is packed after the base fields.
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

            Result += login_id + ",";
            
            return Result;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
            {
                // Empty text returns true and leaves login_id as it was.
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

            // A failed string parse returns false; there is no other field to roll back.
            if (ParseString(ref p, ref login_id) == false)
            {
                return false;
            }

            return true;
        }
    }
}
