/*
 * Carries only a login ID in a request, packing it after the base members into a byte buffer or a
 * comma-ended text field, and restoring it from either form. The packer and unpacker must walk the
 * same field order, base first.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class C2M_FindItem : ProtocolBase
    {
        public string login_id;

        public C2M_FindItem()
        {
            ID = ProtocolID.C2M_FindItem;
        }

        #region Pack
        /// <summary>
        /// The ID word is optional, so a buffer packed with packID false has to be unpacked with
        /// unpackID false; both ends must agree on the flag.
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

            // Saves the unpacker's index after login_id, marking the end of this message in
            // UnpackData.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_string();
        }
        #endregion

        #region Parse
        public override string DefaultToString()
        {
			string str = base.DefaultToString();
			// A non-empty base string is wrapped as {base}, so DefaultParse can find and skip it;
			// with login_id abc and an empty base the text is abc,.
			if(str != string.Empty)
			{
				str = "{" + str + "},";
			}
            str += login_id + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input counts as success and leaves login_id unchanged.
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

            if (!ParseString(ref p, ref login_id))
                return false;

            return true;
        }
        #endregion
    }
}
