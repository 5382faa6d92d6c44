/// <summary>
/// Bounds on DB_HERO_DATA.uFlag: a flag above HF_Rank_Up (the eight battle-slot bits) and below
/// HF_Fu_Ben (the friend-battle bit) has a patrol-slot bit set.
/// </summary>
public enum HERO_FLAG : uint
{
    HF_Rank_Up = 0x000000FF,
    HF_Fu_Ben = 0x00010000,
}
