/*
 * Serializes a message holding a hero id, a 64-bit fruit id and a login id. Binary packing writes
 * the optional ID, then the base fields, then these three in order, and unpacking reads them back
 * in the same order. The text form writes the numbers in hexadecimal.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_RemoveFruit : ProtocolBase
	{
		public uint uHeroID;
		public long lFruitID;
		public string login_id;

        public C2M_RemoveFruit()
		{
			ID = ProtocolID.C2M_RemoveFruit;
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
			packer.Pack_uint32(uHeroID);
			packer.Pack_int64(lFruitID);
			packer.Pack_string(login_id);
		}

		public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
		{
			BinaryUnpacker ubpacker = new BinaryUnpacker(UnpackData);
			if (unpackID)
				ID = (ProtocolID)ubpacker.GetU32();

			UnpackMembers(ref ubpacker);
			// UnpackedIndex keeps the position where the reader stopped, so a caller can tell how
			// much of the buffer was consumed.
			UnpackedIndex = ubpacker.Index;
		}
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
		{
			base.UnpackMembers(ref Unpacker);
			uHeroID = Unpacker.Get_uint32();
			lFruitID = Unpacker.Get_int64();
			login_id = Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string str = base.DefaultToString();
			if (str != string.Empty)
				str = "{" + str + "},";

			// Numbers are written as lowercase hex with no prefix: uHeroID 255, lFruitID 16 and
			// login_id abc give ff,10,abc, when the base text is empty.
			str += uHeroID.ToString("x") + ",";
			str += lFruitID.ToString("x") + ",";
			str += login_id + ",";
			return str;
		}

		public override bool DefaultParse(ref string p)
		{
			// An empty string succeeds at once and leaves every field unchanged.
			if (p == string.Empty)
				return true;

			// A leading brace marks base-class text. It is stripped, the base parses its part, and
			// the cursor moves past the first closing brace-comma pair, so this class's own fields
			// start on clean text.
			if (p[0] == '{')
			{
				p = p.Substring(1);
				if (!base.DefaultParse(ref p))
					return false;
				int next = p.IndexOf("},");
				if (next >= 0)
					p = p.Substring(next + 2);
			}
			if (!ParseUInt(ref p, ref uHeroID))
				return false;
			if (!ParseLong(ref p, ref lFruitID))
				return false;
			if (!ParseString(ref p, ref login_id))
				return false;
			return true;
		}
	}
}
