/*
 * Holds one array of unsigned 32-bit values, uFindItemList, and converts it to and from a byte
 * buffer after the base members, or to and from text. The binary path uses PackArray and
 * GetArray_uint32, and the text path ArrayToString and ParseArray, so each pair defines how the
 * array is laid out.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_GetNewItemList : ProtocolBase
    {
        public UInt32[] uFindItemList;

        public M2C_GetNewItemList()
        {
            ID = ProtocolID.M2C_GetNewItemList;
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

            // The whole array is the only member after the base fields.
            packer.PackArray(uFindItemList);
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

            // Holds the reader's position after the array.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            uFindItemList = Unpacker.GetArray_uint32();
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
            // ArrayToString output is followed by a single comma as the field terminator.
            str += ArrayToString(uFindItemList) + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // An empty string is accepted without changing the array.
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

            // The out argument replaces uFindItemList with whatever ParseArray assigns.
            if(!ParseArray(ref p, out uFindItemList))
                return false;

            return true;
        }
        #endregion
    }
}
