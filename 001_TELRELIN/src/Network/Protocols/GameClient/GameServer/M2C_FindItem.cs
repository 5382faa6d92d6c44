/*
 * Carries three single-byte values, cIndex, cFreeTimes and cVIPFreeTimes, after the base members,
 * as a byte buffer or as comma-separated text, and reads them back. All three are handled the same
 * way in each path; only their order separates them, so pack, unpack, print and parse must keep it
 * identical.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_FindItem : ProtocolBase
    {
        /// <summary>
        /// Each byte holds 0 to 255 and is written in hex on the text path.
        /// </summary>
        public byte cIndex;
        public byte cFreeTimes;
        public byte cVIPFreeTimes;

        public M2C_FindItem()
        {
            ID = ProtocolID.M2C_FindItem;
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
            // Base members and then the three bytes go after the optional ID.
            PackMembers(ref packer);

            // 储存打包结果
            Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_byte(cIndex);
            packer.Pack_byte(cFreeTimes);
            packer.Pack_byte(cVIPFreeTimes);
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

            // Records the unpacker's position after the third byte.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            cIndex = Unpacker.Get_byte();
            cFreeTimes = Unpacker.Get_byte();
            cVIPFreeTimes = Unpacker.Get_byte();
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
            // With empty base, values 1, 3 and 12 print as 1,3,c,.
            str += cIndex.ToString("x") + ",";
            str += cFreeTimes.ToString("x") + ",";
            str += cVIPFreeTimes.ToString("x") + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text returns true and leaves all three bytes unchanged.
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

            // Each ParseByte call consumes one field, so the three calls must follow the print
            // order.
            if (!ParseByte(ref p, ref cIndex))
                return false;
            if (!ParseByte(ref p, ref cFreeTimes))
                return false;
            if (!ParseByte(ref p, ref cVIPFreeTimes))
                return false;

            return true;
        }
        #endregion
    }
}
