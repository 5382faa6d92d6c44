/*
 * Request holding a shop ID and a login_id string. DefaultPack and PackMembers write it to binary,
 * and DefaultUnpack and UnpackMembers read it back in the same order: optional ID, base members,
 * uShopID, then login_id. DefaultToString lists the same fields, each ending in a comma, and
 * DefaultParse reads them back in that order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_BuyShopItem : ProtocolBase
	{
		public uint uShopID;
		public string login_id;

		public C2M_BuyShopItem()
		{
			ID = ProtocolID.C2M_BuyShopItem;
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

	packer.Pack_uint32(uShopID);
	packer.Pack_string(login_id);
		}

		public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
		{
			BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

			if (unpackID)
			{
				ID = (ProtocolID)Unpacker.GetU32();
			}

			UnpackMembers(ref Unpacker);

			// UnpackedIndex keeps the unpacker's Index after the last field, login_id, has been
			// read.
			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

	uShopID = Unpacker.Get_uint32();
	login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	// uShopID is written in lowercase hex, so shop 26 prints as "1a,".
	basestr += uShopID.ToString("x") + ",";
	basestr += login_id + ",";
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

	// Fields are read in the order DefaultToString writes them. If uShopID fails, the method
	// returns false before login_id is touched.
	if (ParseUInt(ref p, ref uShopID) == false)
		return false;
	if (ParseString(ref p, ref login_id) == false)
		return false;

			return true;
		}
	}
}
