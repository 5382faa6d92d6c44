/*
 * Serializes a message made of four arrays: hero records, item records, rune records and a second
 * item array. Every field is packed with PackArray and read back with GetArray_ProtocolBase in the
 * same order. The text form goes through ArrayToString and ParseArray in that order too.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_BreakHeroByRank : ProtocolBase
	{
		/// <summary>
		/// HeroList and SpItemData are arrays here, where M2C_BreakHero has single records, so the
		/// two layouts differ from the first field on.
		/// </summary>
		public DB_HERO_DATA[] HeroList = new DB_HERO_DATA[0];
		public DB_ITEM_DATA[] ItemDatas = new DB_ITEM_DATA[0];
		public DB_RUNE_DATA[] RuneDatas = new DB_RUNE_DATA[0];
		public DB_ITEM_DATA[] SpItemData = new DB_ITEM_DATA[0];

        public M2C_BreakHeroByRank()
		{
			ID = ProtocolID.M2C_BreakHeroByRank;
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
			packer.PackArray(HeroList);
			packer.PackArray(ItemDatas);
			packer.PackArray(RuneDatas);
			packer.PackArray(SpItemData);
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
			// Each read replaces the field with the array the unpacker returns, so the empty
			// arrays set at construction are discarded.
			HeroList = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
			ItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			RuneDatas = Unpacker.GetArray_ProtocolBase<DB_RUNE_DATA>();
			SpItemData = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			str += ArrayToString(HeroList) + ",";
			str += ArrayToString(ItemDatas) + ",";
			str += ArrayToString(RuneDatas) + ",";
			str += ArrayToString(SpItemData) + ",";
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
			// A failed ParseArray stops parsing, and arrays parsed before it are not restored.
			if (!ParseArray(ref p, out HeroList))
				return false;
			if (!ParseArray(ref p, out ItemDatas))
				return false;
			if (!ParseArray(ref p, out RuneDatas))
				return false;
			if (!ParseArray(ref p, out SpItemData))
				return false;
			return true;
		}
	}
}
