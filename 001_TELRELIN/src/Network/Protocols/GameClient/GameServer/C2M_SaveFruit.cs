/*
 * Serializes a message with a hero id, a 64-bit fruit id and a login id, both to bytes and to
 * comma-separated text. The base members always come before these three fields, and the pack and
 * unpack paths must visit the fields in identical order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class C2M_SaveFruit : ProtocolBase
	{
		public uint uHeroID;
		public long lFruitID;
		public string login_id;

        public C2M_SaveFruit()
		{
			ID = ProtocolID.C2M_SaveFruit;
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

			str += uHeroID.ToString("x") + ",";
			str += lFruitID.ToString("x") + ",";
			str += login_id + ",";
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
