/*
 * Requests a summon by type and count for a login ID, packing two bytes and a string after the
 * base members, or writing them as comma-separated text, and reading both back. The nested
 * SummonType enum lists the type values; cType itself is stored as a plain byte.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_SummonHero : ProtocolBase
    {
        /// <summary>
        /// Values follow C# implicit numbering from SWORD 0: AXE 1, BOW 2, FRIEND 3, STAR 4, each
        /// fitting in one byte.
        /// </summary>
        public enum SummonType:byte
        {
            SWORD = 0,//剑，召唤主角
            AXE,      //斧，召唤主角
            BOW,      //弓，召唤主角
            FRIEND,   //召唤好友英雄
			STAR,	  //星魂召唤
        }

        /// <summary>
        /// A raw byte, so a SummonType needs a cast in either direction.
        /// </summary>
        public byte cType;
        public byte cNum;
        public string login_id;

        public C2M_SummonHero()
        {
            ID = ProtocolID.C2M_SummonHero;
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

            // Two single bytes come before login_id; UnpackMembers reads them back in the same
            // order.
            packer.Pack_byte(cType);
            packer.Pack_byte(cNum);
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

            // UnpackedIndex keeps the unpacker's position after login_id.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            cType = Unpacker.Get_byte();
            cNum = Unpacker.Get_byte();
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
            // Bytes print in hex: cType 4 and cNum 10 with login_id abc and no base text give
            // 4,a,abc,.
            str += cType.ToString("x") + ",";
            str += cNum.ToString("x") + ",";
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
                int EndIndex = p.IndexOf("},");
				if(EndIndex >= 0)
				{
					p = p.Substring(EndIndex+2);
				}
            }

            // ParseByte is used for both bytes, in the order they were written.
            if (!ParseByte(ref p, ref cType))
                return false;
            if (!ParseByte(ref p, ref cNum))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
