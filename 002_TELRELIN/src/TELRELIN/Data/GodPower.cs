/*
 * Works out whether one of a hero's god powers is active. The constructor copies the display and
 * effect values from the _GODPOWER_ table row, then tests each non-zero link against the player
 * state in GData.PlayerParams and the equipment and rune slot keys passed in. m_bEnable reflects
 * that state only at construction time, so it must be rebuilt after the player's heroes, stages or
 * slots change.
 */
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.Data
{
    /// <summary>
    /// 英雄的一条神通。关联(uLinks)中任意一个满足即生效：
    /// HERO 拥有该伙伴，EQUIP/RUNE 身上装备了该物品/符文，STAGE 通过该关卡；没有关联时总是生效。
    /// </summary>
    public class GodPower
    {
        public string   m_pName;
        public string   m_pComment;
        public bool     m_bEnable;
        public uint     m_uEffectID;
        public int      m_nAddition;
        public float    m_fAddValue;

        public GodPower(_GODPOWER_ GodPowerData, long[] arrEquipSlot, long[] arrRuneSlot)
        {
            m_pName     = GodPowerData.pName;
            m_pComment  = GodPowerData.pComment;
            m_uEffectID = GodPowerData.uEffect;
            m_nAddition = GodPowerData.nAddition;
            m_fAddValue = GodPowerData.fAddValue;

            // Zero entries in uLinks are padding. A row whose links are all zero counts as having
            // no links, so it starts enabled.
            List<uint> Links = GodPowerData.uLinks.FindAll(r => r != 0);
            m_bEnable = Links.Count == 0;
            foreach (uint uLink in Links)
            {
                if (IsLinked(GodPowerData.Type, uLink, arrEquipSlot, arrRuneSlot))
                {
                    m_bEnable = true;
                    break;
                }
            }
        }

        static bool IsLinked(_GODPOWER_.LinkType Type, uint uLink, long[] arrEquipSlot, long[] arrRuneSlot)
        {
            PlayerParams pp = GData.PlayerParams;
            switch (Type)
            {
                // One LinkType applies to the whole row, so every link ID in the row is read as
                // the same kind of ID.
                case _GODPOWER_.LinkType.HERO:
                    return pp.IsHero(uLink);
                case _GODPOWER_.LinkType.STAGE:
                    // IsStage needs the stage to be recorded with cRate above zero, not merely
                    // present.
                    return pp.IsStage(uLink);
                case _GODPOWER_.LinkType.EQUIP:
                    foreach (long lKey in arrEquipSlot)
                    {
                        DB_ITEM_DATA ItemData;
                        // Slot values are unique item keys, not item IDs. Empty slots (0) and keys
                        // missing from m_ItemDatas are skipped, and the match is made on the
                        // item's uItemID.
                        if (lKey != 0 && pp.m_ItemDatas.TryGetValue(lKey, out ItemData) && ItemData.uItemID == uLink)
                        {
                            return true;
                        }
                    }
                    return false;
                case _GODPOWER_.LinkType.RUNE:
                    foreach (long lKey in arrRuneSlot)
                    {
                        DB_RUNE_DATA RuneData;
                        // Same check as EQUIP, but rune keys are looked up in m_RuneDatas and
                        // matched on uRuneID.
                        if (lKey != 0 && pp.m_RuneDatas.TryGetValue(lKey, out RuneData) && RuneData.uRuneID == uLink)
                        {
                            return true;
                        }
                    }
                    return false;
            }
            // A LinkType not handled above never enables the power.
            return false;
        }
    }
}
