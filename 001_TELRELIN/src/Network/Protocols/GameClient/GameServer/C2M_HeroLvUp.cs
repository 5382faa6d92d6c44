/*
 * Carries a hero ID, a signed count nNum and a login ID, and converts them to and from a binary
 * buffer and a comma-separated text line. Each converter walks base members, then uHeroID, nNum
 * and login_id; the pack and unpack sides stay in step only while that order matches.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_HeroLvUp : ProtocolBase
    {
        public UInt32 uHeroID;
        /// <summary>
        /// nNum is signed, and its hex text is two's complement, so -1 is written as ffffffff.
        /// </summary>
        public System.Int32 nNum;
        public string login_id;

        public C2M_HeroLvUp()
        {
            ID = ProtocolID.C2M_HeroLvUp;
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

            packer.Pack_uint32(uHeroID);
            // Packed as a 32-bit signed value between uHeroID and login_id.
            packer.Pack_int32(nNum);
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

            // Marks the unpacker's position after the last field.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uHeroID = Unpacker.Get_uint32();
            nNum = Unpacker.Get_int32();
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
            // Example with empty base: uHeroID 10, nNum 3, login_id abc gives a,3,abc,.
            str += nNum.ToString("x") + ",";
            str += login_id + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if(p == string.Empty)
            {
                return true;
            }
            // Base text in braces is handed to the base parser before this class's fields.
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

            if (!ParseUInt(ref p, ref uHeroID))
                return false;
            // A false here returns at once; nothing undoes what the uHeroID parse did.
            if (!ParseInt(ref p, ref nNum))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
