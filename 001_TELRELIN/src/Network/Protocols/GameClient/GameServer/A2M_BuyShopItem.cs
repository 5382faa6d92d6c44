/*
 * Carries one shop record together with a 64-bit EndPointID, and converts it to and from a binary
 * buffer and a comma-separated text form. DefaultPack and DefaultUnpack mirror each other: the
 * optional 32-bit ID comes first, then the base class members, then ShopData, then EndPointID.
 * PackMembers and UnpackMembers must therefore keep the same order. DefaultToString and
 * DefaultParse form the matching text pair and use that same field order.
 */
using System;
using System.Net.Sockets;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class A2M_BuyShopItem : ProtocolBase
	{
		public DB_SHOP_DATA ShopData;
		public UInt64 EndPointID;

		public A2M_BuyShopItem()
		{
			ID = ProtocolID.A2M_BuyShopItem;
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

	// ShopData is packed with false here and unpacked with false in UnpackMembers, so changing the
	// flag on one side alone would make the other side misread the stream.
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
		
	// ShopData must be set before this runs, because its ToString is called. Its text is wrapped
	// in braces so that its own commas stay apart from this message's fields.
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
	if (ParseULong(ref p, ref EndPointID) == false)
		return false;

			return true;
		}
	}
}
