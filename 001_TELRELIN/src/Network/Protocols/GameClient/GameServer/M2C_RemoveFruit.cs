/*
 * Serializes a message made of one hero record followed by one item record, each nested record
 * packed and unpacked through its own members. The binary and text forms keep the same order: base
 * members, then HeroDBData, then ItemDBData.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_RemoveFruit : ProtocolBase
	{
		/// <summary>
		/// Both fields start null, so they must be set, directly or by UnpackMembers or
		/// DefaultParse, before DefaultToString, which calls ToString on each.
		/// </summary>
		public DB_HERO_DATA HeroDBData;
		public DB_ITEM_DATA ItemDBData;

        public M2C_RemoveFruit()
		{
			ID = ProtocolID.M2C_RemoveFruit;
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
			packer.PackProtocolBase(HeroDBData, false);
			packer.PackProtocolBase(ItemDBData, false);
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
			HeroDBData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
			ItemDBData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += "{" + HeroDBData.ToString() + "},";
			str += "{" + ItemDBData.ToString() + "},";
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
				// Only the first }, after the base text is skipped, so the hero record's text
				// begins right after it.
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseProtocol(ref p, out HeroDBData))
				return false;
			if (!ParseProtocol(ref p, out ItemDBData))
				return false;
			return true;
		}
	}
}
