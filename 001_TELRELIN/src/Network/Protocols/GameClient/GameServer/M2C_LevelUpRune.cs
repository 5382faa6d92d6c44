/*
 * Carries a DB_RUNE_DATA record named Target plus an Int64 array Oblations, nested after the base
 * members in a byte buffer or written as text, and reads both back. Target is packed through
 * PackProtocolBase and read through GetProtocolBase<DB_RUNE_DATA>, both called with false, and the
 * two calls must keep the same flag value.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_LevelUpRune : ProtocolBase
    {
        public TELRELIN.Network.Protocols.GameClient.GameServer.DB_RUNE_DATA Target;
        public System.Int64[] Oblations;

        public M2C_LevelUpRune()
        {
            ID = ProtocolID.M2C_LevelUpRune;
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

            // Target goes before Oblations; UnpackMembers reads them in that order.
            packer.PackProtocolBase(Target, false);
            packer.PackArray(Oblations);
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

            // Position after the Oblations array.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            Target = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
            Oblations = Unpacker.GetArray_int64();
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
            // Target is wrapped in braces; string concatenation calls its ToString, and a null
            // Target yields {},.
            str += "{" + Target + "},";
            str += ArrayToString(Oblations) + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input returns true with Target and Oblations untouched.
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

            // ParseProtocol assigns Target through an out argument before Oblations is parsed.
            if(!ParseProtocol(ref p, out Target))
                return false;
            if(!ParseArray(ref p, out Oblations))
                return false;

            return true;
        }
        #endregion
    }
}
