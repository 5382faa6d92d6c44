namespace TELRELIN.GameData {
    /// <summary>
    /// A stage whose talk_id has a row here shows a hero talk after the battle.
    /// </summary>
    public class _TALKGROUP_ : _GAMEDATA_<_TALKGROUP_> {
    }
}
