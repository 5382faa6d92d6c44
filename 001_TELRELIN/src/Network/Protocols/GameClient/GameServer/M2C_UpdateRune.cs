/*
 * Carries one nested DB_RUNE_DATA record, Rune, after the base members, either as bytes or as
 * text, and reads it back. The record is packed with PackProtocolBase and read with
 * GetProtocolBase<DB_RUNE_DATA>, both passed false, and in text it sits inside braces and is read
 * back by ParseProtocol.
 */
using System;
using System.Text;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_UpdateRune : ProtocolBase
    {
        public TELRELIN.Network.Protocols.GameClient.GameServer.DB_RUNE_DATA Rune;

        public M2C_UpdateRune()
        {
            ID = ProtocolID.M2C_UpdateRune;
        }

        #region Pack
        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();

            if (packID)
            {
                // 打包ID
                packer.PackU32((uint)ID);
            }
            PackMembers(ref packer);

            // 储存打包结果
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // The false flag must equal the one in UnpackMembers so both ends agree on the
            // record's layout.
            packer.PackProtocolBase(Rune, false);
        }
        #endregion

        #region Unpack
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var Unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
            {
                // 解包ID
                ID = (ProtocolID)Unpacker.GetU32();
            }
            UnpackMembers(ref Unpacker);

            // UnpackedIndex marks the position after the nested record.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            Rune = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
        }
        #endregion

        #region Parse
        public override string DefaultToString()
        {
			string str = base.DefaultToString();
			if(str != string.Empty)
			{
				str = "{" + str + "},";
			}
            // Concatenation calls Rune's ToString; a null Rune gives {},.
            str += "{" + Rune + "},";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and keeps the current Rune.
            if(p == string.Empty)
            {
                return true;
            }
            if(p[0] == '{')
            {
                p = p.Substring(1);

                if(!base.DefaultParse(ref p))
                    return false;
                int EndIndex = p.IndexOf("},");
				if(EndIndex >= 0)
				{
					p = p.Substring(EndIndex+2);
				}
            }

            // ParseProtocol assigns Rune through out.
            if(!ParseProtocol(ref p, out Rune))
                return false;

            return true;
        }
        #endregion
    }
}
