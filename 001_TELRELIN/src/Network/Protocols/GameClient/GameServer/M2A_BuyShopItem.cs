/*
 * Carries a shop record and a 64-bit EndPointID with the same layout as A2M_BuyShopItem. In
 * binary, the optional ID comes first, then the base members, the nested ShopData and EndPointID.
 * In text, the same fields appear with ShopData in braces. The pack and unpack pairs, and the
 * print and parse pairs, must keep that order.
 */
using System;
using System.Net.Sockets;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_BuyShopItem : ProtocolBase
	{
		public DB_SHOP_DATA ShopData;
		public UInt64 EndPointID;

		public M2A_BuyShopItem()
		{
			ID = ProtocolID.M2A_BuyShopItem;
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

	// The nested record is packed with false, and UnpackMembers reads it with the same false. Both
	// sides must agree on this setting.
	packer.PackProtocolBase(ShopData, false);
	packer.Pack_uint64(EndPointID);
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
	EndPointID = Unpacker.Get_uint64();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	// ShopData must not be null here, since its ToString is called. The braces keep the nested
	// record's commas inside its own part.
	basestr += "{" + ShopData.ToString() + "},";
	basestr += EndPointID.ToString("x") + ",";
			return basestr;
		}

		public override bool DefaultParse(ref string p)
		{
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
	// EndPointID is read last, after ParseProtocol has consumed the nested ShopData text.
	if (ParseULong(ref p, ref EndPointID) == false)
		return false;

			return true;
		}
	}
}
