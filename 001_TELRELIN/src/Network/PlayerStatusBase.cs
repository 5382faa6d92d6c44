/*
 * Holds one player's profile, stats and resource values, and converts a fixed subset of them to
 * and from the binary packet format. Pack writes the name, experience, level, class, HP and MP in
 * one order, and Unpack must read them back in exactly that order because the stream carries no
 * field tags. Gold, gender, the individual stats and the arrays are never sent or read by either
 * method.
 */
using TELRELIN.Debug.Loggers;

namespace TELRELIN.Network
{
    public class PlayerStatusBase {

        public string DisplayName;          // プレイヤーの名前[0, 63]
        public ulong Exp;                   // 累計経験値
        public ulong NextExp;               // 次のレベルに必要な経験値
        public ushort Level;                // レベル
        public byte Jobclass;               // 職業
        public byte Gender;                 // 性別

        public uint Gold;                   // 金
        //キャラステータス
        public ushort Str;                  //ちから
        public ushort Vit;                  //たいりょく
        public ushort Dex;                  //きようさ
        public ushort Agi;                  //すばやさ
        public ushort Int;                  //まりょく
        public ushort Mnd;                  //こうげき魔力
        //**********************
        public ushort[] CharStatus;         //短絡的にするためだけどうなの？
        public byte[] CharaStatus_Resist;   //短絡的にするおとけど、整数いるの？
        //**********************
        public int Hp;                      // 現在のHP.
        public int MaxHp;                   // 最大HP.
        public int Mp;                      // 現在のMP
        public int MaxMp;                   // 最大MP

        public uint[] Avatar_Base;          //アバター

        //Hi-送リ：////////////////////////////////////////////////////////
        public PlayerStatusBase() {}
        //return以外は一緒の関数に両方まとめてもいいけど、
        //同じ名前の関数でメソッドかオーバーライドしないと動かない

        public void Pack( ref BinaryPacker packer ) {
            packer.PackString( DisplayName );
            packer.PackU64( Exp );
            packer.PackU64( NextExp );
            packer.PackU16( Level );
            // Jobclass is widened to 16 bits on the wire, and Unpack reads a U16 and casts it back
            // to byte, so both sides must keep this width.
            packer.PackU16( Jobclass );
            packer.PackS32( Hp );
            packer.PackS32( MaxHp );
            packer.PackS32( Mp );
            packer.PackS32( MaxMp );
        }
        //Hi-受リ：////////////////////////////////////////////////////////
        public void Unpack( ref BinaryUnpacker Unpacker ) {
            DisplayName         = Unpacker.GetString();
            Exp                 = Unpacker.GetU64();

            NextExp             = Unpacker.GetU64();
            Level               = Unpacker.GetU16();
            Jobclass            = (byte)Unpacker.GetU16();

            Hp                  = Unpacker.GetS32();

            MaxHp               = Unpacker.GetS32();
            Mp                  = Unpacker.GetS32();
            MaxMp               = Unpacker.GetS32();
        }
    }
}
