/*
 * Turns a request holding a hero ID and a login ID into binary bytes or comma-separated text, and
 * reads either form back. Base members always come first, then uHeroID, then login_id, and the
 * unpack and parse paths must read them in that same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_ChangeSkill : ProtocolBase
    {
        public UInt32 uHeroID;
		public string login_id;

        public C2M_ChangeSkill()
        {
            ID = ProtocolID.C2M_ChangeSkill;
        }

        #region Pack
        /// <summary>
        /// With packID true the 32-bit ID goes in front of the members, so the receiver must unpack
        /// with the same flag.
        /// </summary>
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

            packer.Pack_uint32(uHeroID);
		    packer.Pack_string(login_id);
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

            // Keeps the reader's final position so a caller can see where this message ended.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uHeroID = Unpacker.Get_uint32();
            login_id = Unpacker.Get_string();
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
            // Hex text: uHeroID 26 and login_id abc, with an empty base, give 1a,abc,.
            str += uHeroID.ToString("x") + ",";
            str += login_id + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if(p == string.Empty)
            {
                return true;
            }
            if(p[0] == '{')
            {
                p = p.Substring(1);

                if(!base.DefaultParse(ref p))
                    return false;
                // Moves p just past the first }, left after the base fields; if there is none, p
                // stays where the base parse left it.
                int EndIndex = p.IndexOf("},");
				if(EndIndex >= 0)
				{
					p = p.Substring(EndIndex+2);
				}
            }

            if (!ParseUInt(ref p, ref uHeroID))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
