/*
 * Carries a finished battle from client to server and the resulting rewards back. The request
 * packs stage, rating, login and battle counters. The reply packs two parallel arrays of reward
 * ids and types, followed by money, experience, level and flag values. Like the other messages,
 * both classes go through PackMembers and UnpackMembers for bytes and through DefaultToString and
 * DefaultParse for comma-separated text. Each method handles the fields in the same order after
 * the ProtocolBase members. M2C_GetBattleResult also offers an Empty instance with zeroed values
 * and empty arrays.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Client report of a finished stage: the stage id, a one-byte rating, the login string and
    /// four signed counters.
    /// </summary>
    public class C2M_GetBattleResult : ProtocolBase
    {
        public C2M_GetBattleResult()
        {
            ID = ProtocolID.C2M_GetBattleResult;
        }

        /// <summary>
        /// Byte constants from 0 to 3, the same type as cRate, so a rating can be compared against
        /// them directly.
        /// </summary>
        public const byte PERFECT = 3;
        public const byte NICE = 2;
        public const byte VICTORY = 1;
        public const byte FAILURE = 0;

        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        /// <summary>
        /// Wire order is stage, rating, login, then the four counters. This order, not the field
        /// declarations further down, decides the layout.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            packer.Pack_uint32(uStageID);
            packer.Pack_byte(cRate);
            // The variable-length string sits between fixed-size fields, so every counter after it
            // is found only by reading the string first.
            packer.Pack_string(login_id);
            packer.Pack_int32(nBattleItem1Count);
            packer.Pack_int32(nBattleItem2Count);
            packer.Pack_int32(nEnemyKillNum);
            packer.Pack_int32(nEnemyMainCastleDamage);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        /// <summary>
        /// Must stay in step with PackMembers. Swapping any two Get calls shifts every later field.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            this.uStageID = Unpacker.Get_uint32();
            this.cRate = Unpacker.Get_byte();
            this.login_id = Unpacker.Get_string();
            this.nBattleItem1Count = Unpacker.Get_int32();
            this.nBattleItem2Count = Unpacker.Get_int32();
            this.nEnemyKillNum = Unpacker.Get_int32();
            this.nEnemyMainCastleDamage = Unpacker.Get_int32();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // All numbers print as hex: stage 300 becomes "12c", and a negative counter prints as
            // its eight-digit two's-complement form.
            str += this.uStageID.ToString("x") + ',';
            str += this.cRate.ToString("x") + ',';
            str += this.login_id + ',';
            str += this.nBattleItem1Count.ToString("x") + ',';
            str += this.nBattleItem2Count.ToString("x") + ',';
            str += this.nEnemyKillNum.ToString("x") + ',';
            str += this.nEnemyMainCastleDamage.ToString("x") + ',';
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Unqualified Parse helpers are the ones inherited from ProtocolBase. Each stops the
            // whole parse on the first field it rejects.
            if (!ParseUInt(ref p, ref this.uStageID)) return false;
            if (!ParseByte(ref p, ref this.cRate)) return false;
            if (!ParseString(ref p, ref this.login_id)) return false;
            if (!ParseInt(ref p, ref nBattleItem1Count)) return false;
            if (!ParseInt(ref p, ref nBattleItem2Count)) return false;
            if (!ParseInt(ref p, ref nEnemyKillNum)) return false;
            if (!ParseInt(ref p, ref nEnemyMainCastleDamage)) return false;
            return true;
        }

        /// <summary>
        /// Declared after the methods. Declaration order has no effect on packing, which follows
        /// PackMembers.
        /// </summary>
        public UInt32 uStageID;
        public byte cRate;
        public string login_id;
        public int nBattleItem1Count;
        public int nBattleItem2Count;
        public int nEnemyKillNum;
        public int nEnemyMainCastleDamage;
    }

    /// <summary>
    /// Server reply with the rewards and outcome of a battle.
    /// </summary>
    public class M2C_GetBattleResult : ProtocolBase
    {

        public M2C_GetBattleResult()
        {
            this.ID = ProtocolID.M2C_GetBattleResult;
        }

        /// <summary>
        /// Builds a new instance on each access, so callers can change the result without affecting
        /// later uses of Empty.
        /// </summary>
        public static M2C_GetBattleResult Empty
        {
            get
            {
                M2C_GetBattleResult result = new M2C_GetBattleResult();
                // Empty arrays rather than null, so PackArray and ArrayToString get an array to
                // work on.
                result.GetList = new UInt32[] { };
                result.TypeList = new byte[] { };
                result.nMoney = 0;
                result.nExp = 0;
                result.cRate = 0;
                result.uPlayTalkID = 0;
                // cReturnType is the only field set to a non-zero value. The fields not listed
                // keep their defaults of false and 0.
                result.cReturnType = 1;
                result.uStageID = 0;
                return result;
            }
        }

        // 아이템 종류 
        public const byte ITEM = 0;
        /// <summary>
        /// Same byte type as the TypeList elements.
        /// </summary>
        public const byte HERO = 1;
        public const byte FIRSTITEM = 2;       // 첫 성공 보상


        /// <summary>
        /// GetList and TypeList are packed as two separate arrays; nothing here checks that their
        /// lengths match.
        /// </summary>
        public UInt32[] GetList;
        public byte[] TypeList;
        public int nMoney;                    //  돈
        public int nExp;                      // 경험치
        public byte cRate;                    //  별개수
        public bool bNorOrAct;
        public UInt32 uPlayTalkID;            //  플레이 대사 ID             
        public byte cReturnType;
        public UInt32 uStageID;               //  스테이지 ID
        public bool bLevelUp;                 //  레벨 업 했는가?
        public byte cLevel;                   //  현재 레벨
        public byte cBefLevel;                //  전전 레벨
        public bool bFirstPerfect;            // 첫 완벽


        public override void DefaultPack(bool packID)
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
                packer.PackU32((UInt32)ID);

            this.PackMembers(ref packer);

            this.Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);

            // The arrays come first, so the fixed-size fields after them are found only after both
            // arrays have been read.
            packer.PackArray(GetList);
            packer.PackArray(TypeList);
            packer.Pack_int32(nMoney);
            packer.Pack_int32(nExp);
            packer.Pack_byte(cRate);
            packer.Pack_boolean(bNorOrAct);
            packer.Pack_uint32(uPlayTalkID);
            packer.Pack_byte(cReturnType);
            packer.Pack_uint32(uStageID);
            packer.Pack_boolean(bLevelUp);
            packer.Pack_byte(cLevel);
            packer.Pack_byte(cBefLevel);
            // bFirstPerfect is the last field written; UnpackMembers reads it last as well.
            packer.Pack_boolean(bFirstPerfect);        
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);

            if (unpackID)
                this.ID = (ProtocolID)unpacker.GetU32();

            this.UnpackMembers(ref unpacker);

            this.UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);

            // Reads the two arrays back in the same order as PackArray wrote them, before any
            // scalar field.
            GetList = Unpacker.GetArray_uint32();
            TypeList = Unpacker.GetArray_byte();

            this.nMoney = Unpacker.Get_int32();
            this.nExp = Unpacker.Get_int32();
            this.cRate = Unpacker.Get_byte();
            this.bNorOrAct = Unpacker.Get_boolean();
            this.uPlayTalkID = Unpacker.Get_uint32();
            this.cReturnType = Unpacker.Get_byte();
            this.uStageID = Unpacker.Get_uint32();
            this.bLevelUp = Unpacker.Get_boolean();
            this.cLevel = Unpacker.Get_byte();
            this.cBefLevel = Unpacker.Get_byte();
            this.bFirstPerfect = Unpacker.Get_boolean();
        }
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if (str != string.Empty) str = '{' + str + "},";

            // Each array is turned into text by the inherited ArrayToString and then followed by
            // the field separator.
            str += ArrayToString(GetList) + ',';
            str += ArrayToString(TypeList) + ',';

            str += this.nMoney.ToString("x") + ',';
            str += this.nExp.ToString("x") + ',';
            str += this.cRate.ToString("x") + ',';
            str += (this.bNorOrAct ? "1" : "0") + ',';
            str += this.uPlayTalkID.ToString("x") + ',';
            str += this.cReturnType.ToString("x") + ',';
            str += this.uStageID.ToString("x") + ',';
            str += (this.bLevelUp ? "1" : "0") + ',';
            str += this.cLevel.ToString("x") + ',';
            str += this.cBefLevel.ToString("x") + ',';
            str += (this.bFirstPerfect ? "1" : "0") + ',';
            
            return str;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty)
                return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                int i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Both arrays are replaced through out parameters, and the parse stops if either one
            // fails.
            if (!ParseArray<uint>(ref p, out GetList)) return false;
            if (!ParseArray<byte>(ref p, out TypeList)) return false;

            if (!ParseInt(ref p, ref this.nMoney)) return false;
            if (!ParseInt(ref p, ref this.nExp)) return false;
            if (!ParseByte(ref p, ref this.cRate)) return false;
            if (!ParseBool(ref p, ref this.bNorOrAct)) return false;
            if (!ParseUInt(ref p, ref this.uPlayTalkID)) return false;
            if (!ParseByte(ref p, ref this.cReturnType)) return false;
            if (!ParseUInt(ref p, ref this.uStageID)) return false;
            if (!ParseBool(ref p, ref this.bLevelUp)) return false;
            if (!ParseByte(ref p, ref this.cLevel)) return false;
            if (!ParseByte(ref p, ref this.cBefLevel)) return false;
            // Reading all thirteen payload fields in the printed order is what lets
            // DefaultToString output be parsed back.
            if (!ParseBool(ref p, ref this.bFirstPerfect)) return false;
            return true;
        }
    }
}
