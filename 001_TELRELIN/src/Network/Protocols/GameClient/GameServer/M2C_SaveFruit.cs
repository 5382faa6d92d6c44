/*
 * Serializes a message of one hero record and one item record, with the same fields, order and
 * text form as M2C_RemoveFruit; only the ID set in the constructor differs.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_SaveFruit : ProtocolBase
	{
		/// <summary>
		/// Neither field has an initializer, so assign both, directly or through UnpackMembers or
		/// DefaultParse, before calling DefaultToString.
		/// </summary>
		public DB_HERO_DATA HeroDBData;
		public DB_ITEM_DATA ItemDBData;

        public M2C_SaveFruit()
		{
			ID = ProtocolID.M2C_SaveFruit;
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
			// GetProtocolBase returns the record that replaces each field, hero first, matching
			// the order PackMembers writes.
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
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			// ParseProtocol assigns each record through an out argument, so the field is
			// reassigned before its result is checked.
			if (!ParseProtocol(ref p, out HeroDBData))
				return false;
			if (!ParseProtocol(ref p, out ItemDBData))
				return false;
			return true;
		}
	}
}
