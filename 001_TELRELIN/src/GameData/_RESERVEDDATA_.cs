namespace TELRELIN.GameData {
    /// <summary>
    /// Words a player name may not contain. Ids run from 1 without gaps.
    /// </summary>
    public class _RESERVEDDATA_ : _GAMEDATA_<_RESERVEDDATA_> {
        public string pString = GetString("word");
    }
}
