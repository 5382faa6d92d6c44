/*
 * Invite messages between client and server, each a ProtocolBase subclass following one pattern.
 * The constructor sets the ID, DefaultPack and DefaultUnpack repeat the base's ID-then-members
 * sequence, and the members are packed, unpacked, printed and parsed in one fixed field order. The
 * two C2M messages carry the invite name and login_id. The M2C ones carry only the name, or, in
 * M2C_InviteFriend, a nested FriendHeroData record. Field order must match across all four methods
 * of a class, because neither the binary nor the text form holds field names.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// client accepts the invite of pInviteName
    /// </summary>
    public class C2M_AgreeInvite : ProtocolBase
    {
        /// <summary>
        /// Starts as "", while login_id has no initializer and stays null until it is set or
        /// unpacked.
        /// </summary>
        public String pInviteName = String.Empty;
        public String login_id;
        /// <summary>
        /// The ID comes only from here; packing writes whatever ID holds at that moment.
        /// </summary>
        public C2M_AgreeInvite() { ID = ProtocolID.C2M_AgreeInvite; }
        /// <summary>
        /// The override declares no default for packID, so a call made through this type must pass
        /// it.
        /// </summary>
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            // PackMembers dispatches virtually, so a subclass of this message would add its own
            // fields here too.
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            // The base writes nothing, but the call keeps base fields ahead of this class's
            // fields.
            base.PackMembers(ref packer);
            // Wire order is the name, then login_id; UnpackMembers reads them in the same order.
            packer.Pack_string(pInviteName);
            packer.Pack_string(login_id);
        }
        public override void DefaultUnpack(Byte[] UnpackData, Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Marks where this message's bytes end in UnpackData.
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pInviteName = Unpacker.Get_string();
            login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            // base.DefaultToString is never empty, so the ID block is always written. With ID
            // 0x12, name "ann" and login_id "7", the text is "{12},ann,7,".
            if (result != String.Empty) result = "{" + result + "},";
            result += pInviteName + ",";
            result += login_id + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            // Empty text succeeds and leaves every field as it was.
            if (p == String.Empty) return true;
            // The ID block is optional; text that starts straight with the name skips it and keeps
            // the constructor's ID.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                // base.DefaultParse left p at the "}", so this skips to just past the "}," that
                // closes the ID block.
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Each ParseString consumes one "value,", so the name must be read before login_id, as
            // DefaultToString writes them.
            if (!ProtocolBase.ParseString(ref p, ref pInviteName)) return false;
            if (!ProtocolBase.ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// client refuses the invite of pInviteName
    /// </summary>
    public class C2M_NotAgreeInvite : ProtocolBase
    {
        /// <summary>
        /// Same fields and layout as C2M_AgreeInvite; only the ID tells a refusal from an
        /// acceptance.
        /// </summary>
        public String pInviteName = String.Empty;
        public String login_id;
        public C2M_NotAgreeInvite() { ID = ProtocolID.C2M_NotAgreeInvite; }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Same wire order as the accept message: the name, then login_id.
            packer.Pack_string(pInviteName);
            packer.Pack_string(login_id);
        }
        public override void DefaultUnpack(Byte[] UnpackData, Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pInviteName = Unpacker.Get_string();
            login_id = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            // Produces text shaped like C2M_AgreeInvite's, with this message's ID in the block.
            if (result != String.Empty) result = "{" + result + "},";
            result += pInviteName + ",";
            result += login_id + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // A missing login_id token fails the whole parse, even after the name was read.
            if (!ProtocolBase.ParseString(ref p, ref pInviteName)) return false;
            if (!ProtocolBase.ParseString(ref p, ref login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// pInviteName and this player are friends now
    /// </summary>
    public class M2C_AgreeInvite : ProtocolBase
    {
        /// <summary>
        /// Only the name travels in this direction; there is no login_id.
        /// </summary>
        public String pInviteName = String.Empty;
        public M2C_AgreeInvite() { ID = ProtocolID.M2C_AgreeInvite; }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The single field follows the ID directly, so the body is just one string.
            packer.Pack_string(pInviteName);
        }
        public override void DefaultUnpack(Byte[] UnpackData, Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pInviteName = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // With ID 0x12 and name "ann", the text is "{12},ann,".
            result += pInviteName + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // Fails when no comma follows the name.
            if (!ProtocolBase.ParseString(ref p, ref pInviteName)) return false;
            return true;
        }
    }
    /// <summary>
    /// the invite sent to pInviteName was withdrawn
    /// </summary>
    public class M2C_CancelInvite : ProtocolBase
    {
        /// <summary>
        /// Same single-field layout as M2C_AgreeInvite; only the ID tells the two apart.
        /// </summary>
        public String pInviteName = String.Empty;
        public M2C_CancelInvite() { ID = ProtocolID.M2C_CancelInvite; }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteName);
        }
        public override void DefaultUnpack(Byte[] UnpackData, Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads the one string that PackMembers wrote.
            pInviteName = Unpacker.Get_string();
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            result += pInviteName + ",";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            if (!ProtocolBase.ParseString(ref p, ref pInviteName)) return false;
            return true;
        }
    }
    /// <summary>
    /// The friend invite has gone out: the invited player's record, now waiting for an answer.
    /// </summary>
    public class M2C_InviteFriend : ProtocolBase
    {
        /// <summary>
        /// Created up front so that DefaultToString can call its ToString before any unpack or
        /// parse.
        /// </summary>
        public FriendHeroData FriendHeroData = new FriendHeroData();
        public M2C_InviteFriend() { ID = ProtocolID.M2C_InviteFriend; }
        public override void DefaultPack(Boolean packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID) packer.PackU32((UInt32)ID);
            this.PackMembers(ref packer);
            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Packing here and unpacking in UnpackMembers both pass false; the two flags must
            // match for the reads to line up with the bytes.
            packer.PackProtocolBase(FriendHeroData, false);
        }
        public override void DefaultUnpack(Byte[] UnpackData, Boolean unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The field is replaced by the record read from the buffer, using the same false flag
            // as packing.
            FriendHeroData = Unpacker.GetProtocolBase<FriendHeroData>(false);
        }
        public override string DefaultToString()
        {
            String result = base.DefaultToString();
            if (result != String.Empty) result = "{" + result + "},";
            // The record's text is wrapped as "{record text},", the shape ParseProtocol expects.
            result += "{" + FriendHeroData.ToString() + "},";
            return result;
        }
        public override Boolean DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index + 2);
            }
            // ParseProtocol assigns a fresh FriendHeroData before parsing, so a failed parse still
            // replaces the field with a partly filled record.
            if (!ProtocolBase.ParseProtocol<FriendHeroData>(ref p, out FriendHeroData)) return false;
            return true;
        }
    }
}
