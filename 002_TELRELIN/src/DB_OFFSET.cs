/// <summary>
/// Fixed row IDs in the game tables.
/// </summary>
public enum DB_OFFSET : uint
{
    MAX_LIMITTED = 6,   //英雄名额扩容包 (shop entry bought by BuyHeroLimit)
}
