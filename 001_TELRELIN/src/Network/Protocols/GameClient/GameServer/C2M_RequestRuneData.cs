/*
 * Request that carries just a login_id string. It is packed after the optional ID and the base
 * members, and printed as "login_id," after any braced base text. Unpacking and parsing read the
 * fields back in that same order.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class  C2M_RequestRuneData : ProtocolBase
	{
		public string login_id;

		public C2M_RequestRuneData()
		{
			ID = ProtocolID.C2M_RequestRuneData;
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
			// Base members are packed before login_id, so they lie first in the buffer.
			// UnpackMembers must call the base first to stay aligned.
			base.PackMembers(ref packer);

	packer.Pack_string( login_id );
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

	 login_id =  Unpacker.Get_string();
		}

		public override string DefaultToString()
		{
			string basestr = base.DefaultToString();

			if (basestr != string.Empty)
				basestr = "{" + basestr + "},";
		
	basestr += login_id+",";
			return basestr;
		}

		public override bool DefaultParse(ref string p)
		{
			if (p == string.Empty)
				return true;

			if (p[0] == '{')
			{
				p = p.Substring(1);

				// If the base part fails to parse, the whole parse returns false and login_id is
				// not assigned.
				if (base.DefaultParse(ref p) == false)
					return false;

				int index = p.IndexOf("},");

				if (index >= 0)
					p = p.Substring(index + 2);
			}

	if (ParseString(ref p, ref login_id) == false)
		return false;

			return true;
		}
	}
}
