using TELRELIN.GameData;

namespace TELRELIN.Data
{
    /// <summary>
    /// 按ID查游戏数据表：T 决定查哪张表（如 _HERODATA_），找不到返回 null
    /// </summary>
    public class Database
    {
        public T GetThingData<T>(uint uID) where T : class, new()
        {
            return _GAMEDATA_<uint, T>.GetData(uID);
        }
    }
}
