/*
 * Message holding two 32-bit values, add and del, plus a login_id string, packed to binary and
 * printed to text in that order after any base members. Each FLAG_ constant is a distinct single
 * bit, so several can be joined with | into one uint. The class never reads these constants itself
 * and packs add and del as plain numbers.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_ModifyFlag : ProtocolBase
	{
		/// <summary>
		/// The constants use bits 0 through 9, then bit 12 for FLAG_TUTORIAL_FIRSTEQUIP (4096) and
		/// bit 21 for FLAG_TUTORIAL6 (2097152). Bits 10, 11 and 13 to 20 are not named here.
		/// </summary>
		public const uint FLAG_NEW_HERO = 1;
		public const uint FLAG_NEW_EQUIP = 2;
		public const uint FLAG_NEW_ITEM = 4;
		public const uint FLAG_NEW_ACTMAP = 8;
		public const uint FLAG_ADDSTAR = 16;
		public const uint FLAG_TUTORIAL1 = 32;
		public const uint FLAG_TUTORIAL2 = 64;
		public const uint FLAG_TUTORIAL3 = 128;
		public const uint FLAG_TUTORIAL4 = 256;
		public const uint FLAG_TUTORIAL5 = 512;
		public const uint FLAG_TUTORIAL_FIRSTEQUIP = 4096;
		public const uint FLAG_TUTORIAL6 = 2097152;

		public uint add;
		public uint del;
		public string login_id;


		public C2M_ModifyFlag()
		{
			ID = ProtocolID.C2M_ModifyFlag;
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

	packer.Pack_uint32(add);
	packer.Pack_uint32(del);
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

			UnpackedIndex = Unpacker.Index;
		}

		public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);

	add = Unpacker.Get_uint32();
	del = Unpacker.Get_uint32();
	login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	// Masks print in hex. For example, add = FLAG_NEW_HERO | FLAG_NEW_ITEM is 5 and prints "5,",
	// while FLAG_TUTORIAL_FIRSTEQUIP alone prints "1000,".
	basestr += add.ToString("x") + ",";
	basestr += del.ToString("x") + ",";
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

	// Fields are read in the order DefaultToString writes them. On the first failure the method
	// returns false, and the fields after that point keep their old values.
	if (ParseUInt(ref p, ref add) == false)
		return false;
	if (ParseUInt(ref p, ref del) == false)
		return false;
	if (ParseString(ref p, ref login_id) == false)
		return false;

			return true;
		}
	}
}
