/*
 * Carries a daily-reset update made of a uint array, a nested DB_QUESTCONDITION_DATA record, a
 * weather byte, an array of DB_STAGE_DATA records and a month int. It converts the update between
 * the object, a binary buffer and a text form. PackMembers writes the base fields and then these
 * five fields in declaration order, and UnpackMembers reads them back in that same order. Arrays
 * and the nested record use the packer's array and protocol helpers, so the nested types must keep
 * their own pack and parse formats compatible. DefaultToString and DefaultParse handle the text
 * form, with base content in braces.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    //--------------------------------------------------------
    // Declaration of the protocol class.

	//更新每日重置部分数据
    public class M2C_DiaryReSetData : ProtocolBase
    {
		//寻找点数

		public uint[] uFindItemList;

		//每日任务条件

		public DB_QUESTCONDITION_DATA ResetQuestCondition;

		//当前天气

		public byte cTodayWeather;

		//关卡重置

		public DB_STAGE_DATA[] DiaryResetStage;

		//当前的月份

		public int nNowMonth;


        //--------------------------------------------------
        // Constructor

        //! Constructor
        public M2C_DiaryReSetData()
            : base()
        {
            // Set message ID in the constructor.
            ID = ProtocolID.M2C_DiaryReSetData;
        }


        //--------------------------------------------------
        // Pack & Unpack functions

        //! Default pack.
        public override void DefaultPack(bool packID)
        {
            // A new packer per call keeps Data limited to the current contents.
            BinaryPacker packer = new BinaryPacker();
            // The message ID is written first only when packID is true, and the reader must pass
            // the same flag.
            if (packID)
                packer.PackU32((uint)ID);
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }

        //! Pack contents
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);


			// uFindItemList is written through PackArray, and UnpackMembers reads it back with
			// GetArray_uint32.
			packer.PackArray(uFindItemList);

			// The nested record is packed with false as its flag, and UnpackMembers reads it with
			// GetProtocolBase(false); both sides must use the same value.
			packer.PackProtocolBase(ResetQuestCondition, false);

			packer.Pack_byte(cTodayWeather);

			// The stage records are written as an array of protocol objects, matched by
			// GetArray_ProtocolBase on the reading side.
			packer.PackArray(DiaryResetStage);

			// nNowMonth is the last field in the buffer.
			packer.Pack_int32(nNowMonth);


        }


        //! Default unpack.
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker(UnpackData);
            // When unpackID is set, the buffer's ID overwrites the constructor's ID.
            if (unpackID)
                ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // The final unpacker position marks where this message's bytes end.
            UnpackedIndex = unpacker.Index;
        }

        //! Unpack contents
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);


			// Each array and the nested record are created by the unpacker and replace any
			// previous instances held in these fields.
			uFindItemList = Unpacker.GetArray_uint32();

			ResetQuestCondition = Unpacker.GetProtocolBase<DB_QUESTCONDITION_DATA>(false);

			cTodayWeather = Unpacker.Get_byte();

			DiaryResetStage = Unpacker.GetArray_ProtocolBase<DB_STAGE_DATA>();

			nNowMonth = Unpacker.Get_int32();


        }


        //! 内容格式化为字符串.
        public override string DefaultToString()
        {
            string content = base.DefaultToString();
            if ((content != string.Empty))
                content = '{' + content + "},";
            // Arrays are formatted by ArrayToString, and the nested record is wrapped in {...} so
            // the parser can tell where it ends.
            content = content + ProtocolBase.ArrayToString(uFindItemList) + ",";
            content = content + '{' + ResetQuestCondition.ToString() + "},";
            content = content + cTodayWeather.ToString("x") + ",";
            content = content + ProtocolBase.ArrayToString(DiaryResetStage) + ",";
            // The month is written in hex; 12 becomes "c,".
            content = content + nNowMonth.ToString("x") + ",";

            return (content);
        }

        //! 解析每个字段.
        public override bool DefaultParse(ref string p)
        {
            // An empty string returns true and keeps all five fields as they are.
            if ((p == string.Empty))
                return true;

            // A leading brace block holds base-class text. It is parsed by the base and skipped
            // through its "},".
            if ((p[0] == '{'))
            {
                p = p.Substring(1);
                if ((!base.DefaultParse(ref p)))
                    return false;

                int Idx = p.IndexOf("},");
                if ((Idx >= 0))
                    p = p.Substring((Idx + 2));
            }

			// The array and the nested record are filled through out parameters, so each call
			// assigns these fields directly.
			if ((!ProtocolBase.ParseArray(ref p, out uFindItemList)))
				return false;

			if ((!ProtocolBase.ParseProtocol<DB_QUESTCONDITION_DATA>(ref p, out ResetQuestCondition)))
				return false;

			if ((!ProtocolBase.ParseByte(ref p, ref cTodayWeather)))
				return false;

			// Parsing follows the text order of array, nested record, byte, stage array and int,
			// and returns false at the first failure.
			if ((!ProtocolBase.ParseArray<DB_STAGE_DATA>(ref p, out DiaryResetStage)))
				return false;

			if ((!ProtocolBase.ParseInt(ref p, ref nNowMonth)))
				return false;


            return true;
        }

    } // M2C_DiaryReSetData
}
