/*
 * Carries a delete-friend reply that adds no fields of its own. Packing, unpacking, text output
 * and parsing therefore cover only the optional message ID and whatever the base class holds.
 * DefaultPack and DefaultUnpack still wrap PackMembers and UnpackMembers, so the same ID-flag rule
 * applies as in messages that do have fields.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//删除好友返回
    public class M2C_DeleteFriend : ProtocolBase
    {


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_DeleteFriend()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_DeleteFriend;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call means Data reflects only this packing.
            BinaryPacker packer = new BinaryPacker();
            // With packID true the buffer starts with the message ID; anything after it comes from
            // the base class.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            // This class writes nothing beyond what the base class packs.
            base.PackMembers(ref packer);
        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the ID read from the buffer replaces the constructor's value.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // The final unpacker position shows how many bytes this reply consumed.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            // The result is either the base text wrapped as {...}, or an empty string when the
            // base has nothing to show.
            if ((content != string.Empty))
                content = '{' + content + "},";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // Empty text is a successful parse.
            if ((p == string.Empty))
                return true;

            // Only the optional base-class block is parsed; the text after its "}," is left in p
            // for the caller.
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }
            // Succeeds whenever the base parse, if any, succeeded, because this class has no
            // fields of its own.
            return true;
        }

    } // M2C_DeleteFriend
}
