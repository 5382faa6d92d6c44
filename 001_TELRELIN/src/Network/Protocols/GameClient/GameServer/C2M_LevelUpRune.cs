/*
 * Sends a target ID, an array of other IDs in Oblations and a login ID, packed after the base
 * members into bytes or written as comma-separated text. The array is packed with PackArray and
 * read with GetArray_int64, and in text it is handled by ArrayToString and ParseArray; these pairs
 * have to stay matched.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_LevelUpRune : ProtocolBase
    {
        /// <summary>
        /// A 64-bit signed value, packed with Pack_int64 and written in hex on the text path.
        /// </summary>
        public System.Int64 TargetID;
        public System.Int64[] Oblations;
		public string login_id;

        public C2M_LevelUpRune()
        {
            ID = ProtocolID.C2M_LevelUpRune;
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

            // Order on the wire: TargetID, then the Oblations array, then login_id.
            packer.Pack_int64(TargetID);
            packer.PackArray(Oblations);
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

            // UnpackedIndex stores the reader's position after login_id, past the variable-length
            // array.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            TargetID = Unpacker.Get_int64();
            Oblations = Unpacker.GetArray_int64();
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
            str += TargetID.ToString("x") + ",";
            // The array's text comes from ArrayToString and is followed by one extra comma.
            str += ArrayToString(Oblations) + ",";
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

            // TargetID is parsed with ParseLong to match its 64-bit type.
            if (!ParseLong(ref p, ref TargetID))
                return false;
            // ParseArray takes an out argument, so Oblations is assigned by this call regardless
            // of its earlier value.
            if(!ParseArray(ref p, out Oblations))
                return false;
            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
