/*
 * Serializes a message with one hero record, arrays of item and rune records, and one more item
 * record, each nested type handled by its own serialization. Packing writes the base members, then
 * HeroData, ItemDatas, RuneDatas and SpItemData in that order. Unpacking replaces the initial
 * objects with records read in the same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_BreakHero : ProtocolBase
	{
		/// <summary>
		/// All four fields start as empty objects or zero-length arrays instead of null, so
		/// DefaultToString can run on a fresh message.
		/// </summary>
		public DB_HERO_DATA HeroData = new DB_HERO_DATA();
		public DB_ITEM_DATA[] ItemDatas = new DB_ITEM_DATA[0];
		public DB_RUNE_DATA[] RuneDatas = new DB_RUNE_DATA[0];
		public DB_ITEM_DATA SpItemData = new DB_ITEM_DATA();

        public M2C_BreakHero()
		{
			ID = ProtocolID.M2C_BreakHero;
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
			// UnpackMembers passes the same false argument to GetProtocolBase for each single
			// record written here.
			packer.PackProtocolBase(HeroData, false);
			packer.PackArray(ItemDatas);
			packer.PackArray(RuneDatas);
			packer.PackProtocolBase(SpItemData, false);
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
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
			ItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
			RuneDatas = Unpacker.GetArray_ProtocolBase<DB_RUNE_DATA>();
			SpItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// Single records are wrapped in braces and arrays go through ArrayToString, matching
			// how DefaultParse uses ParseProtocol and ParseArray.
			str += "{" + HeroData.ToString() + "},";
			str += ArrayToString(ItemDatas) + ",";
			str += ArrayToString(RuneDatas) + ",";
			str += "{" + SpItemData.ToString() + "},";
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
			if (!ParseProtocol(ref p, out HeroData))
				return false;
			if (!ParseArray(ref p, out ItemDatas))
				return false;
			if (!ParseArray(ref p, out RuneDatas))
				return false;
			if (!ParseProtocol(ref p, out SpItemData))
				return false;
			return true;
		}
	}
}
