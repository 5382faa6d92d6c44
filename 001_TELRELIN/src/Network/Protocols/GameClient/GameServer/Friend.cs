/*
 * Defines seven message classes that share one serialization pattern. Each constructor sets the
 * message ID. DefaultPack can write that ID before calling PackMembers, and DefaultUnpack can read
 * it before calling UnpackMembers, which must read fields in exactly the order PackMembers wrote
 * them. FriendSomeData carries three counters and derives from ProtocolToClient instead of
 * ProtocolBase. The two tutorial edit pairs carry only a login id, C2M_InviteFriend adds an invite
 * id, and M2A_Login carries two bytes, a string and a 16-bit port. The text methods follow the
 * binary order and wrap the base text in braces.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class FriendSomeData : ProtocolToClient
	{
		/// <summary>
		/// The three counters start at zero, so a message packed without setting them sends zeros.
		/// </summary>
		public int	nFriendNum		= 0;
		public int	nWaitOtherAgreeNum = 0;
		public int	nWaitMeAgreeNum	= 0;

        public FriendSomeData()
		{
			ID = ProtocolID.FriendSomeData;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			// The base class writes its members before the counters, and UnpackMembers reads them
			// back from that same position.
			base.PackMembers(ref packer);
			packer.Pack_int32(nFriendNum);
			packer.Pack_int32(nWaitOtherAgreeNum);
			packer.Pack_int32(nWaitMeAgreeNum);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			nFriendNum = Unpacker.Get_int32();
			nWaitOtherAgreeNum = Unpacker.Get_int32();
			nWaitMeAgreeNum = Unpacker.Get_int32();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// Counters print as hex, so negative values appear in two's complement: -1 becomes
			// ffffffff, and 10 becomes a.
			str += nFriendNum.ToString("x") + ",";
			str += nWaitOtherAgreeNum.ToString("x") + ",";
			str += nWaitMeAgreeNum.ToString("x") + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			// Empty input counts as success, so parsing an empty string leaves the counters at
			// their current values.
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			// Parsing goes field by field; if a later ParseInt fails, counters parsed before it
			// are not restored.
			if (!ParseInt(ref p, ref nFriendNum))
				return false;
			if (!ParseInt(ref p, ref nWaitOtherAgreeNum))
				return false;
			if (!ParseInt(ref p, ref nWaitMeAgreeNum))
				return false;
			return true;
		}
	}
	/// <summary>
	/// Carries only the login id after the base members, and its layout matches
	/// M2C_TutorialTeamEdit field for field.
	/// </summary>
	public class C2M_TutorialTeamEdit : ProtocolBase
	{
		public string login_id;

        public C2M_TutorialTeamEdit()
		{
			ID = ProtocolID.C2M_TutorialTeamEdit;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// A null login_id adds only the comma, because string concatenation treats null as
			// empty.
			str += login_id + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				// Returns false as soon as the base rejects its text, before login_id is touched.
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
	/// <summary>
	/// Same fields and base class as C2M_TutorialTeamEdit, so with packID false the two classes
	/// produce identical bytes for identical field values; only the constructor's ID tells them
	/// apart.
	/// </summary>
	public class M2C_TutorialTeamEdit : ProtocolBase
	{
		public string login_id;

        public M2C_TutorialTeamEdit()
		{
			ID = ProtocolID.M2C_TutorialTeamEdit;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			// Data is replaced on every call with the buffer of a fresh packer, not appended to.
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += login_id + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			// Base text is optional: without a leading brace, the whole string is read as this
			// class's fields.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
	/// <summary>
	/// Also carries only login_id, so its bytes match the tutorial team edit messages except for
	/// the packed ID.
	/// </summary>
	public class C2M_TutorialBattleItemEdit : ProtocolBase
	{
		public string login_id;

        public C2M_TutorialBattleItemEdit()
		{
			ID = ProtocolID.C2M_TutorialBattleItemEdit;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			// The reader is built fresh from UnpackData, so unpacking starts at the first byte;
			// when unpackID is false, the buffer must begin at the base members.
			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += login_id + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
	public class M2C_TutorialBattleItemEdit : ProtocolBase
	{
		public string login_id;

        public M2C_TutorialBattleItemEdit()
		{
			ID = ProtocolID.M2C_TutorialBattleItemEdit;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += login_id + ",";
			return str;
		}

		/// <summary>
		/// Expects text like abc, when the base text is empty, or {base},abc, otherwise; everything
		/// after the first }, goes to ParseString.
		/// </summary>
		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
	public class C2M_InviteFriend : ProtocolBase
	{
		/// <summary>
		/// pInviteID starts empty while login_id starts null; both are packed as strings, invite id
		/// first.
		/// </summary>
		public string pInviteID = string.Empty;
		public string login_id;

        public C2M_InviteFriend()
		{
			ID = ProtocolID.C2M_InviteFriend;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.Pack_string(pInviteID);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			pInviteID = Unpacker.Get_string();
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// With pInviteID p1, login_id abc and an empty base text, the result is p1,abc,.
			str += pInviteID + ",";
			str += login_id + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			// The invite id must be parsed before login_id to match the order DefaultToString
			// writes them.
			if (!ParseString(ref p, ref pInviteID))
				return false;
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
	public class M2A_Login : ProtocolBase
	{
		public byte cSvrID;
		public byte cSubset;
		public string pIP;
		/// <summary>
		/// The port is a 16-bit unsigned value, so it ranges from 0 to 65535.
		/// </summary>
		public ushort wPort;

        public M2A_Login()
		{
			ID = ProtocolID.M2A_Login;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			// Two single bytes come first, then a string, then the 16-bit port. UnpackMembers
			// reads the same four in the same order, and swapping any two would misread everything
			// after them.
			packer.Pack_byte(cSvrID);
			packer.Pack_byte(cSubset);
			packer.Pack_string(pIP);
			packer.Pack_uint16(wPort);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			cSvrID = Unpacker.Get_byte();
			cSubset = Unpacker.Get_byte();
			pIP = Unpacker.Get_string();
			wPort = Unpacker.Get_uint16();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// cSvrID 1, cSubset 2 and wPort 8080 print as 1, 2 and 1f90; pIP is written as it is.
			str += cSvrID.ToString("x") + ",";
			str += cSubset.ToString("x") + ",";
			str += pIP + ",";
			str += wPort.ToString("x") + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string returns true with cSvrID, cSubset, pIP and wPort unchanged.
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			// Fields are parsed in the order DefaultToString writes them; a failure stops parsing
			// there, and earlier fields are not restored.
			if (!ParseByte(ref p, ref cSvrID))
				return false;
			if (!ParseByte(ref p, ref cSubset))
				return false;
			if (!ParseString(ref p, ref pIP))
				return false;
			if (!ParseUShort(ref p, ref wPort))
				return false;
			return true;
		}
	}
}
