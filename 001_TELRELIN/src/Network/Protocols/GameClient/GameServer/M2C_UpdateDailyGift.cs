/*
 * Sends daily-gift state: a 64-bit time, two 32-bit values for the day and the gift ID, a 32-bit
 * item ID and a bool. All five fields are packed, unpacked, printed and parsed in one fixed order
 * after the base members.
 */
using System;
using System.Net.Sockets;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class M2C_UpdateDailyGift : ProtocolBase
	{
		public Int64 lDailyGiftTime;
		public UInt32 uDailyGiftDay;
		public UInt32 uDailyGiftID;
		public UInt32 uItemID;
		public bool bGetItem;

		public M2C_UpdateDailyGift()
		{
			ID = ProtocolID.M2C_UpdateDailyGift;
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

	packer.Pack_int64(lDailyGiftTime);
	packer.Pack_uint32(uDailyGiftDay);
	packer.Pack_uint32(uDailyGiftID);
	packer.Pack_uint32(uItemID);
	// The bool goes last, and UnpackMembers reads it last with Get_boolean to match this position.
	packer.Pack_boolean(bGetItem);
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

	// The reading order matches PackMembers exactly: time, day, gift ID, item ID, bool.
	// uDailyGiftDay comes before uDailyGiftID, which is the reverse of M2A_UpdateDailyGift.
	lDailyGiftTime = Unpacker.Get_int64();
	uDailyGiftDay = Unpacker.Get_uint32();
	uDailyGiftID = Unpacker.Get_uint32();
	uItemID = Unpacker.Get_uint32();
	bGetItem = Unpacker.Get_boolean();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	basestr += lDailyGiftTime.ToString("x") + ",";
	basestr += uDailyGiftDay.ToString("x") + ",";
	basestr += uDailyGiftID.ToString("x") + ",";
	basestr += uItemID.ToString("x") + ",";
	// The bool prints as "1," or "0,", not as True or False. For example, uItemID 10 with bGetItem
	// true ends the text with "a,1,".
	basestr += bGetItem ? "1," : "0,";
			return basestr;
		}

		public override bool DefaultParse(ref string p)
		{
			// Empty input returns true and leaves all five fields unchanged.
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

	// Fields are parsed in the printed order. The first failure returns false, and the later
	// fields keep their old values.
	if (ParseLong(ref p, ref lDailyGiftTime) == false)
		return false;
	if (ParseUInt(ref p, ref uDailyGiftDay) == false)
		return false;
	if (ParseUInt(ref p, ref uDailyGiftID) == false)
		return false;
	if (ParseUInt(ref p, ref uItemID) == false)
		return false;
	if (ParseBool(ref p, ref bGetItem) == false)
		return false;

			return true;
		}
	}
}
