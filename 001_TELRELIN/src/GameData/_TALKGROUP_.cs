namespace TELRELIN.GameData {
    /// <summary>
    /// A stage whose talk_id has a row here shows a hero talk after the battle.
    /// </summary>
    public class _TALKGROUP_ : _GAMEDATA_<_TALKGROUP_> {
        // One talk line per index: its text, the speaking hero and the side (1 = left).
        public System.Collections.Generic.List<string> pTalk = GetStringToList("talk", 20);
        public uint[] uHeroID = GetUIntToArray("hero", 20);
        public byte[] cPos = GetByteToArray("pos", 20);
    }
}
