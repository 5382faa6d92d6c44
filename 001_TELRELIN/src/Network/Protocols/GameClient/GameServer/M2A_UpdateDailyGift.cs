/*
 * Carries a 64-bit login_id, a 64-bit lDailyGiftTime and two 32-bit values, uDailyGiftID and
 * uDailyGiftDay, between binary and text forms. The binary order is the optional ID, the base
 * members, then the four fields as listed. The text form uses the same order, with every number in
 * hex.
 */
using System;
using System.Net.Sockets;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2A_UpdateDailyGift : ProtocolBase
	{
		/// <summary>
		/// Here login_id is a signed 64-bit number, unlike the string login_id of the C2M messages.
		/// It is packed with Pack_int64 and printed in hex.
		/// </summary>
		public Int64 login_id;
		public Int64 lDailyGiftTime;
		public UInt32 uDailyGiftID;
		public UInt32 uDailyGiftDay;

		public M2A_UpdateDailyGift()
		{
			ID = ProtocolID.M2A_UpdateDailyGift;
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

	packer.Pack_int64(login_id);
	packer.Pack_int64(lDailyGiftTime);
	// uDailyGiftID is written before uDailyGiftDay here, while M2C_UpdateDailyGift packs the day
	// before the ID. The two layouts are therefore not interchangeable.
	packer.Pack_uint32(uDailyGiftID);
	packer.Pack_uint32(uDailyGiftDay);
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

	login_id = Unpacker.Get_int64();
	lDailyGiftTime = Unpacker.Get_int64();
	uDailyGiftID = Unpacker.Get_uint32();
	uDailyGiftDay = Unpacker.Get_uint32();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	// For example, login_id 4096 prints as "1000,".
	basestr += login_id.ToString("x") + ",";
	basestr += lDailyGiftTime.ToString("x") + ",";
	basestr += uDailyGiftID.ToString("x") + ",";
	basestr += uDailyGiftDay.ToString("x") + ",";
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

	// The four fields are parsed in the printed order. A failure returns false and leaves the
	// remaining fields unchanged.
	if (ParseLong(ref p, ref login_id) == false)
		return false;
	if (ParseLong(ref p, ref lDailyGiftTime) == false)
		return false;
	if (ParseUInt(ref p, ref uDailyGiftID) == false)
		return false;
	if (ParseUInt(ref p, ref uDailyGiftDay) == false)
		return false;

			return true;
		}
	}
}
