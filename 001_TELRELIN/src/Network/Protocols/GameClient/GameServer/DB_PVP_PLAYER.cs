/*
 * Record of one PvP player: a 64-bit lAid, a name, two land values, three hero strings, two point
 * counters, two opponent strings and a 64-bit update time. All twelve fields are packed, unpacked,
 * printed and parsed in the same fixed order after the base members. Adding or moving a field
 * therefore means changing all four methods in the same way. Integers are printed in lowercase hex
 * and strings as they are, each followed by a comma.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
	public class DB_PVP_PLAYER : ProtocolBase
    {
        public Int64 lAid;
        /// <summary>
        /// Strings start as string.Empty and numbers as 0, so a new instance has a defined value in
        /// every field before any unpack or parse.
        /// </summary>
        public string pName = string.Empty;
        public Int32 godHouseLandID = 0;
        public Int32 godHouseLandLevel = 0;
        /// <summary>
        /// The three hero fields and the two opponent fields are plain strings on the wire. This
        /// class does not interpret any inner structure they may have.
        /// </summary>
        public string pHeroIdList = string.Empty;
        public string pHeroLevelList = string.Empty;
        public string pHeroNumList = string.Empty;
        public Int32 nPvpRewardPoint = 0;
        public Int32 nPvpPoint = 0;
        public string pPvpOppList = string.Empty;
        public string pPvpOppWinLose = string.Empty;
        public Int64 lUpdateTime = 0;
        public DB_PVP_PLAYER()
        {
            ID = ProtocolID.DB_PVP_PLAYER;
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

            // The order here is int64, string, int32, int32, three strings, two int32 values, two
            // strings, then int64. UnpackMembers reads the same sequence, and any mismatch would
            // shift every later field.
            packer.Pack_int64(lAid);
            packer.Pack_string(pName);
            packer.Pack_int32(godHouseLandID);
            packer.Pack_int32(godHouseLandLevel);
            packer.Pack_string(pHeroIdList);
            packer.Pack_string(pHeroLevelList);
            packer.Pack_string(pHeroNumList);
            packer.Pack_int32(nPvpRewardPoint);
            packer.Pack_int32(nPvpPoint);
            packer.Pack_string(pPvpOppList);
            packer.Pack_string(pPvpOppWinLose);
            packer.Pack_int64(lUpdateTime);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker Unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
            {
                ID = (ProtocolID)Unpacker.GetU32();
            }

            UnpackMembers(ref Unpacker);
            // UnpackedIndex records the unpacker's Index after lUpdateTime, the last field, has
            // been read.
            UnpackedIndex = Unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            lAid = Unpacker.Get_int64();
            pName = Unpacker.Get_string();
            godHouseLandID = Unpacker.Get_int32();
            godHouseLandLevel = Unpacker.Get_int32();
            pHeroIdList = Unpacker.Get_string();
            pHeroLevelList = Unpacker.Get_string();
            pHeroNumList = Unpacker.Get_string();
            nPvpRewardPoint = Unpacker.Get_int32();
            nPvpPoint = Unpacker.Get_int32();
            pPvpOppList = Unpacker.Get_string();
            pPvpOppWinLose = Unpacker.Get_string();
            lUpdateTime = Unpacker.Get_int64();
        }

        public override string DefaultToString()
        {
            string basestr = base.DefaultToString();

            if (basestr != string.Empty)
                basestr = "{" + basestr + "},";

            // Hex examples: lAid 255 prints "ff,", and a negative Int32 such as nPvpPoint -1
            // prints "ffffffff,", because the "x" format shows the two's-complement bits.
            basestr += lAid.ToString("x") + ",";
            basestr += pName + ",";
            basestr += godHouseLandID.ToString("x") + ",";
            basestr += godHouseLandLevel.ToString("x") + ",";
            basestr += pHeroIdList + ",";
            basestr += pHeroLevelList + ",";
            basestr += pHeroNumList + ",";
            basestr += nPvpRewardPoint.ToString("x") + ",";
            basestr += nPvpPoint.ToString("x") + ",";
            basestr += pPvpOppList + ",";
            basestr += pPvpOppWinLose + ",";
            basestr += lUpdateTime.ToString("x") + ",";

            return basestr;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input counts as success and leaves every field at its current value.
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (base.DefaultParse(ref p) == false)
                    return false;

                // Once the base has parsed, p is cut just past the first "}," so that the next
                // read starts at lAid.
                int index = p.IndexOf("},");

                if (index >= 0)
                    p = p.Substring(index + 2);
            }
	        // Each field is parsed in the order DefaultToString writes it. On the first failure
	        // the method returns false, and the fields after it keep their previous values.
	        if (ParseLong(ref p, ref lAid) == false)
		        return false;
	        if (ParseString(ref p, ref pName) == false)
		        return false;
            if (ParseInt(ref p, ref godHouseLandID) == false)
                return false;
            if (ParseInt(ref p, ref godHouseLandLevel) == false)
                return false;
            if (ParseString(ref p, ref pHeroIdList) == false)
		        return false;
	        if (ParseString(ref p, ref pHeroLevelList) == false)
		        return false;
            if (ParseString(ref p, ref pHeroNumList) == false)
                return false;
            if (ParseInt(ref p, ref nPvpRewardPoint) == false)
                return false;
            if (ParseInt(ref p, ref nPvpPoint) == false)
                return false;
            if (ParseString(ref p, ref pPvpOppList) == false)
                return false;
            if (ParseString(ref p, ref pPvpOppWinLose) == false)
                return false;
            if (ParseLong(ref p,ref lUpdateTime) == false)
                return false;
	        return true;
        }
    }
}
