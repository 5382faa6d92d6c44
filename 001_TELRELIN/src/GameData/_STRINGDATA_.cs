namespace TELRELIN.GameData {
    /// <summary>
    /// The texts the windows show, looked up by id.
    /// </summary>
    public class _STRINGDATA_ : _GAMEDATA_<_STRINGDATA_> {
        public string pString = GetString("text");

        /// <summary>
        /// An id with no row throws, like GetData(id).pString.
        /// </summary>
        public static string GetString(uint uID) {
            return GetData(uID).pString;
        }
    }
}
