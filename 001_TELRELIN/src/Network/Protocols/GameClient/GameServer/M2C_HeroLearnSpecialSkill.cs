/*
 * Carries a nested DB_HERO_DATA object and a 32-bit uSpecialSkillID as a ProtocolBase message.
 * PackMembers hands HeroData to PackProtocolBase and then writes the uint32. UnpackMembers
 * rebuilds it with GetProtocolBase and then reads the uint32, after the base class in both cases.
 * The text form puts HeroData in its own braces before the skill id.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class M2C_HeroLearnSpecialSkill : ProtocolBase
    {
        public DB_HERO_DATA HeroData;
        public uint uSpecialSkillID;

        public M2C_HeroLearnSpecialSkill()
        {
            ID = ProtocolID.M2C_HeroLearnSpecialSkill;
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
            // The false flag is passed both here and to GetProtocolBase in UnpackMembers, so the
            // two must agree for the nested bytes to line up.
            packer.PackProtocolBase(HeroData, false);
            packer.Pack_uint32(uSpecialSkillID);
        }

        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }

            UnpackMembers(ref unpacker);

            // UnpackedIndex covers the nested hero bytes as well, since they are read from the
            // same unpacker.
            UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            uSpecialSkillID = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string pString = base.DefaultToString();
            if (pString != string.Empty) pString = "{" + pString + "},";

            // ToString is called on HeroData, so HeroData must not be null here. Its text sits
            // inside braces, followed by a comma.
            pString = pString + "{" + HeroData.ToString() +"},";
            pString = pString + uSpecialSkillID.ToString("x") +",";

            return pString;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty text succeeds and leaves HeroData and uSpecialSkillID unchanged.
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p))
                    return false;

                int dataEnd = p.IndexOf("},");
                if (dataEnd >= 0)
                    p = p.Substring(dataEnd + 2);
            }

            // HeroData is an out argument, so ParseProtocol assigns it on every normal return,
            // even one reporting failure.
            if(!ParseProtocol(ref p,out HeroData))
				return false;

            if (!ParseUInt(ref p, ref  uSpecialSkillID))
                return false;

            return true;
        }
    }
}
