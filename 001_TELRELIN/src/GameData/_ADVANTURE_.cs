/*
 * Row class adding no fields or methods to its generic base.
 */
namespace TELRELIN.GameData {
    public class _ADVANTURE_ : _GAMEDATA_<_ADVANTURE_> {
    }
}
