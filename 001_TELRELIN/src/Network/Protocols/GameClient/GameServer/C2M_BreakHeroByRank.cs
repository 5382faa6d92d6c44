/*
 * Serializes a message carrying an array of hero UIDs and a login id, in a binary form and a text
 * form. DefaultPack and DefaultUnpack wrap PackMembers and UnpackMembers, which handle the base
 * class fields first and then this class's fields in declaration order. DefaultToString and
 * DefaultParse keep that order in comma-terminated text, with the base text wrapped in braces.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_BreakHeroByRank : ProtocolBase
	{
		public uint[] lHeroUID;
		public string login_id;

        public C2M_BreakHeroByRank()
		{
			ID = ProtocolID.C2M_BreakHeroByRank;
		}

		public override void DefaultPack( bool packID)
		{
			BinaryPacker packer = new BinaryPacker();
			// The ID is written only when packID is true, so DefaultUnpack must get the same flag,
			// or every later field is read from the wrong position.
			if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
			Data = packer.GetBuffer();
		}
		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);
			packer.PackArray(lHeroUID);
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
			lHeroUID = Unpacker.GetArray_uint32();
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += ArrayToString(lHeroUID) + ",";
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
			if (!ParseArray(ref p, out lHeroUID))
				return false;
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
}
