/*
 * Holds a hero ID, a signed nNum and a login ID and moves them between object fields, a byte
 * buffer and a text line. Binary packing and unpacking use base members, uHeroID, nNum, login_id
 * in that order, and the text form keeps the same order so DefaultParse can read what
 * DefaultToString writes.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_HeroRankUp : ProtocolBase
    {
        public UInt32 uHeroID;
        public System.Int32 nNum;
        public string login_id;

        public C2M_HeroRankUp()
        {
            ID = ProtocolID.C2M_HeroRankUp;
        }

        #region Pack
        /// <summary>
        /// Builds a new packer each call, so Data is replaced rather than appended to.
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
            // nNum sits between the two other fields on the wire; UnpackMembers reads it back in
            // that slot.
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
			// Base text, if any, is wrapped in braces so it is kept apart from this class's
			// fields.
			string str = base.DefaultToString();
			if(str != string.Empty)
			{
				str = "{" + str + "},";
			}
            str += uHeroID.ToString("x") + ",";
            // Hex formatting of a negative nNum gives two's complement text, e.g. -2 becomes
            // fffffffe.
            str += nNum.ToString("x") + ",";
            str += login_id + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text is accepted and every field keeps its current value.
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

            if (!ParseUInt(ref p, ref uHeroID))
                return false;
            if (!ParseInt(ref p, ref nNum))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
