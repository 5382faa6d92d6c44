/*
 * Carries only a shop record, ShopData, which is nested after the base members in binary and
 * wrapped in braces in text. Unlike A2M_BuyShopItem and M2A_BuyShopItem, it has no EndPointID.
 */
using System;
using System.Net.Sockets;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_BuyShopItem : ProtocolBase
	{
		public DB_SHOP_DATA ShopData;

		public M2C_BuyShopItem()
		{
			ID = ProtocolID.M2C_BuyShopItem;
		}

		public override void DefaultPack(bool packID)
		{
			BinaryPacker packer = new BinaryPacker();

			if (packID)
			{
				packer.PackU32((uint)ID);
			}

			PackMembers(ref packer);

			Data = packer.GetBuffer();
		}

		public override void PackMembers(ref BinaryPacker packer)
		{
			base.PackMembers(ref packer);

	// false is given both here and to GetProtocolBase in UnpackMembers, and the two must match.
	packer.PackProtocolBase(ShopData, false);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
			{
				ID = (ProtocolID)Unpacker.GetU32();
			}

			UnpackMembers(ref Unpacker);

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

	ShopData = Unpacker.GetProtocolBase<DB_SHOP_DATA>(false);
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	// ShopData must be non-null when this runs. The output is "{...}," so that the nested record's
	// own commas stay inside its braces.
	basestr += "{" + ShopData.ToString() + "},";
			return basestr;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string returns true and leaves ShopData unchanged.
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);

				if (base.DefaultParse(ref p) == false)
					return false;

				int index = p.IndexOf("},");

				if (index >= 0)
					p = p.Substring(index + 2);
			}

	if (ParseProtocol<DB_SHOP_DATA>(ref p, out ShopData) == false)
		return false;
			return true;
		}
	}
}
