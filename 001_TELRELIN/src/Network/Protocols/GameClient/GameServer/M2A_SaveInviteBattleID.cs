/*
 * Carries a numeric login ID, an invite ID string and a friend-point amount, as bytes after the
 * base members or as comma-separated text, and reads both forms back. Here login_id is a 64-bit
 * integer, so it is packed with Pack_int64 and parsed with ParseLong.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2A_SaveInviteBattleID : ProtocolBase
    {
        public long login_id;
        public string pInviteID;
        /// <summary>
        /// nAddFriendPoint is a signed 32-bit value written last on the wire.
        /// </summary>
        public int nAddFriendPoint;

        public M2A_SaveInviteBattleID()
        {
            ID = ProtocolID.M2A_SaveInviteBattleID;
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

            // Field order is login_id, pInviteID, nAddFriendPoint, mirrored in UnpackMembers and
            // in both text methods.
            packer.Pack_int64(login_id);
            packer.Pack_string(pInviteID);
            packer.Pack_int32(nAddFriendPoint);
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

            // Saves where the unpacker stopped after nAddFriendPoint.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            login_id = Unpacker.Get_int64();
            pInviteID = Unpacker.Get_string();
            nAddFriendPoint = Unpacker.Get_int32();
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
            // Example with empty base: login_id 255, pInviteID xy, nAddFriendPoint 16 give
            // ff,xy,10,.
            str += login_id.ToString("x") + ",";
            str += pInviteID + ",";
            str += nAddFriendPoint.ToString("x") + ",";

            return str;
        }

        public override bool DefaultParse(ref string p)
        {
            if(p == string.Empty)
            {
                return true;
            }
            // A leading { means base fields are present; they are parsed first and then skipped up
            // to the first }, after them.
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

            if (!ParseLong(ref p, ref login_id))
                return false;
            if (!ParseString(ref p, ref pInviteID))
                return false;
            // A false here returns at once; nothing undoes what the login_id and pInviteID steps
            // did.
            if (!ParseInt(ref p, ref nAddFriendPoint))
                return false;

            return true;
        }
        #endregion
    }
}
