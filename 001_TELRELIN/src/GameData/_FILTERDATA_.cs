namespace TELRELIN.GameData {
    /// <summary>
    /// Ids 1 to 10 hold the mask for a word of that many characters; words to mask start at 11.
    /// Ids must run without gaps, because the checks stop at the first missing id.
    /// </summary>
    public class _FILTERDATA_ : _GAMEDATA_<_FILTERDATA_> {
        public string pString = GetString("word");
    }
}
