/*
 * Server kinds stored in one byte; numbering starts at 1.
 */
namespace TELRELIN.GameData {
    public enum _ENUM_SERVER_TYPE_ : byte {
        LOGIN = 1,
        DATABASE = 2,
    }
}
