/*
 * Encodes a request naming a hero by uHeroID together with a login ID, as a binary buffer or as
 * comma-separated text, and decodes both. Field order is base members, uHeroID, login_id in all
 * four paths, and any new field must be added at the same place in each.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_HeroLearnSpecialSkill : ProtocolBase
    {
        /// <summary>
        /// uHeroID is written in hex on the text path, so 4096 appears as 1000.
        /// </summary>
        public UInt32 uHeroID;
		public string login_id;

        public C2M_HeroLearnSpecialSkill()
        {
            ID = ProtocolID.C2M_HeroLearnSpecialSkill;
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
            // PackMembers appends to the same packer that may already hold the ID.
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

            // Records where reading stopped, after login_id.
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
            str += uHeroID.ToString("x") + ",";
            str += login_id + ",";

            return str;
        }

        /// <summary>
        /// Parses in the DefaultToString order; a false from any step returns at once, and nothing
        /// undoes what earlier parse calls did.
        /// </summary>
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
                int EndIndex = p.IndexOf("},");
				if(EndIndex >= 0)
				{
					p = p.Substring(EndIndex+2);
				}
            }

            // uHeroID is read before login_id; swapping these calls would misread text made by
            // DefaultToString.
            if (!ParseUInt(ref p, ref uHeroID))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
