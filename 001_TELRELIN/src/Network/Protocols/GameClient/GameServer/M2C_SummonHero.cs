/*
 * Carries an array of unsigned 32-bit values, HeroIDDatas, packed after the base members into
 * bytes or written as text, and reads it back from either form. The binary pair PackArray and
 * GetArray_uint32 and the text pair ArrayToString and ParseArray must stay matched.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_SummonHero : ProtocolBase
    {
        public UInt32[] HeroIDDatas;

        public M2C_SummonHero()
        {
            ID = ProtocolID.M2C_SummonHero;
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
            // Members follow the ID word only when packID is true.
            PackMembers(ref packer);

            // 储存打包结果
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.PackArray(HeroIDDatas);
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

            // Stores how far the unpacker read, ending after HeroIDDatas.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            HeroIDDatas = Unpacker.GetArray_uint32();
        }
        #endregion

        #region Parse
        public override string DefaultToString()
        {
			// A non-empty base string becomes {base}, ahead of the array text.
			string str = base.DefaultToString();
			if(str != string.Empty)
			{
				str = "{" + str + "},";
			}
            str += ArrayToString(HeroIDDatas) + ",";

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
                // Searches for the first }, after the base parse and drops everything through it.
                int EndIndex = p.IndexOf("},");
				if(EndIndex >= 0)
				{
					p = p.Substring(EndIndex+2);
				}
            }

            // The out argument means HeroIDDatas is assigned by ParseArray.
            if(!ParseArray(ref p, out HeroIDDatas))
                return false;

            return true;
        }
        #endregion
    }
}
