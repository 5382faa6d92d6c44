/*
 * Defines messages passed between a game server and the other side of its link. Each class sets
 * its ProtocolID in its constructor and holds a few fields, which it writes to and reads from a
 * binary buffer and a comma-separated text form. DefaultPack creates a BinaryPacker, may write the
 * ID as an unsigned 32-bit value, then calls PackMembers, which writes the base fields before the
 * class's own fields, and stores the bytes in Data. DefaultUnpack reads in the same order and
 * keeps the reader's final Index in UnpackedIndex. DefaultToString and DefaultParse do the same
 * for text, with base fields in braces. Several messages wrap one nested protocol object or an
 * array of them, so field order must match across all four methods of a class.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    #region A2M
    /// <summary>
    /// 连接的GM向服务器确认
    /// </summary>
    public class A2M_Login : ProtocolBase
    {
        /// <summary>
        /// Packed as a boolean right after the base fields, and written as "1" or "0" in the text
        /// form.
        /// </summary>
        public bool bAck;                   // 是否确认连接请求
        /// <summary>
        /// A single byte, so the value lies between 0 and 255; DefaultToString writes it in
        /// lowercase hex, so 10 becomes "a".
        /// </summary>
        public byte cServer;                // GM所在服务器编号

        public A2M_Login()
            : base()
        {
            // The constructor fixes the message's ID. DefaultPack writes this value when packID is
            // true, and DefaultUnpack overwrites it from the buffer when unpackID is true.
            ID = ProtocolID.A2M_Login;
        }
        public override void DefaultPack(bool packID)
        {
            // A new packer is made on each call, and Data is assigned rather than appended to, so
            // packing twice gives the same bytes instead of doubling them.
            var packer = new BinaryPacker();
            // The ID comes before every field. Pass false to get only the field bytes; the
            // receiving side must then unpack with unpackID false as well.
            if (packID) packer.PackU32((System.UInt32)(ID));
            // The packer is passed by ref, so PackMembers keeps writing into the same buffer right
            // after the ID.
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base fields go first, and UnpackMembers reads them first. If the two orders differ,
            // every later field is read from the wrong position.
            base.PackMembers(ref packer);
            // bAck then cServer. UnpackMembers must read them in exactly this order, or each value
            // lands in the wrong field.
            packer.Pack_boolean(bAck);
            packer.Pack_byte(cServer);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            // The ID is read only when the sender wrote one. The flag must match the packID used
            // when packing, or every later field is read from the wrong position.
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            // Stores the unpacker's Index after the last field, which marks where this message's
            // data ended inside UnpackData.
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            bAck = Unpacker.Get_boolean();
            cServer = Unpacker.Get_byte();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            // When base text exists it is wrapped as "{...}," so DefaultParse can find it by the
            // leading brace. With empty base text, bAck true and cServer 10, the result is "1,a,".
            if (s != String.Empty) s = "{" + s + "},";
            s += bAck ? "1," : "0,";
            s += cServer.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            // An empty string counts as a successful parse and leaves every field at its current
            // value.
            if (p == String.Empty) return true;
            // A leading brace means base fields were written. They are parsed from inside the
            // braces, then everything up to and including the first "}," is skipped.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                // If no "}," is found, p stays where base parsing left it, and the fields below
                // are read from there.
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Each helper gets p by ref so the next one continues after it. On the first false
            // result the method returns and no later field is assigned.
            if (!ParseBool(ref p, ref bAck)) return false;
            if (!ParseByte(ref p, ref cServer)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// /踢出玩家
    /// </summary>
    public class M2A_DisconnectClient : ProtocolBase
    {
        /// <summary>
        /// A signed 64-bit value and the first field after the base fields, both on the wire and in
        /// text.
        /// </summary>
        public long login_id;
        /// <summary>
        /// Packed between login_id and EndPointID through PackProtocolBase with false, and read
        /// back with GetProtocolBase with the same flag. DefaultToString calls its ToString, so it
        /// must be non-null before formatting.
        /// </summary>
        public PlayerDBData playerDBData;
        /// <summary>
        /// An unsigned 64-bit value and the last field on the wire. In text it is lowercase hex, so
        /// 4096 becomes "1000".
        /// </summary>
        public UInt64 EndPointID;
        public M2A_DisconnectClient()
        {
            // There is no explicit base() call, but C# still runs the parameterless base
            // constructor first, so this assignment comes after base initialisation.
            ID = ProtocolID.M2A_DisconnectClient;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // The nested record sits in the middle, so its packed length decides where EndPointID
            // begins in the buffer.
            packer.PackProtocolBase(playerDBData, false);
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            // Uses the same false flag as PackMembers. The two flags must agree or the nested
            // record's bytes are read differently from how they were written.
            playerDBData = Unpacker.GetProtocolBase<PlayerDBData>(false);
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // Lowercase hex of the signed value. A negative id prints its two's-complement form,
            // so -1 becomes "ffffffffffffffff".
            s += login_id.ToString("x") + ",";
            // Nested text is put in braces so it stays one item between the two numbers in the
            // comma-separated form.
            s += "{" + playerDBData.ToString() + "},";
            s += EndPointID.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ParseLong(ref p, ref login_id)) return false;
            // ParseProtocol takes an out parameter, so playerDBData is reassigned every time this
            // line runs, even when it returns false.
            if (!ParseProtocol(ref p, out playerDBData)) return false;
            if (!ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    #endregion

    #region A2M
    /// <summary>
    /// Wraps one M2C_Note. It derives from ProtocolToClient, whose base fields are packed and
    /// parsed before aNote.
    /// </summary>
    public class A2M_SendNote : ProtocolToClient
    {
        /// <summary>
        /// Packed with PackProtocolBase and false and read back with
        /// GetProtocolBase&lt;M2C_Note&gt;; it must be non-null before DefaultToString.
        /// </summary>
        public M2C_Note aNote;

        public A2M_SendNote()
            : base()
        {
            ID = ProtocolID.A2M_SendNote;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            // ProtocolToClient's own fields come first, so a reader must consume them before the
            // note.
            base.PackMembers(ref packer);
            packer.PackProtocolBase(aNote, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Rebuilds the note with the same false flag that PackMembers used, so the nested
            // bytes are read the way they were written.
            aNote = Unpacker.GetProtocolBase<M2C_Note>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // The note's full text, including its own commas, is wrapped in braces to keep it a
            // single item.
            s += "{" + aNote.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // The out parameter reassigns aNote every time this line runs, even when parsing
            // fails.
            if (!ParseProtocol(ref p, out aNote)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// Carries one DB_ITEM_DATA record; after the base fields, the message body is only that
    /// record.
    /// </summary>
    public class M2A_SaveItem : ProtocolBase
    {
        /// <summary>
        /// Must be non-null before DefaultToString, which calls its ToString.
        /// </summary>
        public DB_ITEM_DATA dbItemData;
        public M2A_SaveItem()
        {
            ID = ProtocolID.M2A_SaveItem;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The item record's bytes follow the base fields directly, so this message's length
            // varies with the record.
            packer.PackProtocolBase(dbItemData, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Reads the record with the same false flag used when packing.
            dbItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += "{" + dbItemData.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // The item is rebuilt from text through an out parameter, so any previous reference is
            // replaced.
            if (!ParseProtocol(ref p, out dbItemData)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// Holds login_id then cWeather, in the same order in binary and in text.
    /// </summary>
    public class M2A_SaveDiaryReset : ProtocolBase
    {
        public long login_id;
        /// <summary>
        /// One byte, from 0 to 255. In text, 200 is written as "c8".
        /// </summary>
        public byte cWeather;
        public M2A_SaveDiaryReset()
        {
            ID = ProtocolID.M2A_SaveDiaryReset;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The 64-bit id is written before the byte, and UnpackMembers reads them in that
            // order.
            packer.Pack_int64(login_id);
            packer.Pack_byte(cWeather);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            cWeather = Unpacker.Get_byte();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // With empty base text, login_id 255 and cWeather 3 give "ff,3,".
            s += login_id.ToString("x") + ",";
            s += cWeather.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Parsed in the same order they were written; a failure on login_id leaves cWeather
            // unchanged.
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseByte(ref p, ref cWeather)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// /保存英雄数据
    /// </summary>
    public class M2A_SaveHero : ProtocolBase
    {
        /// <summary>
        /// Must be non-null before DefaultToString, which calls its ToString.
        /// </summary>
        public DB_HERO_DATA dbHeroData;
        public M2A_SaveHero()
        {
            ID = ProtocolID.M2A_SaveHero;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The hero record's bytes follow the base fields with no ID of their own, because the
            // flag is false.
            packer.PackProtocolBase(dbHeroData, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Read back with the matching false flag.
            dbHeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += "{" + dbHeroData.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns dbHeroData every time this line runs, whether or not parsing succeeds.
            if (!ParseProtocol(ref p, out dbHeroData)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// Carries one DB_RUNE_DATA record after the base fields.
    /// </summary>
    public class M2A_SaveRune : ProtocolBase
    {
        /// <summary>
        /// Must be non-null before DefaultToString, which calls its ToString.
        /// </summary>
        public DB_RUNE_DATA RuneData;
        public M2A_SaveRune()
        {
            ID = ProtocolID.M2A_SaveRune;
        }

        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // Same nested layout as the other save messages: the base fields, then the record
            // without its ID.
            packer.PackProtocolBase(RuneData, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The false flag matches the one used when packing.
            RuneData = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += "{" + RuneData.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns RuneData every time this line runs, whether or not parsing succeeds.
            if (!ParseProtocol(ref p, out RuneData)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// Unlike the other messages here that carry login_id, this one puts the byte field cMap before
    /// the 64-bit id.
    /// </summary>
    public class M2A_SaveMap : ProtocolBase
    {
        public byte cMap;
        public long login_id;

        public M2A_SaveMap()
        {
            ID = ProtocolID.M2A_SaveMap;
        }

        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // cMap is written first and login_id second. UnpackMembers and DefaultParse follow the
            // same order, so a change must be made in all of them.
            packer.Pack_byte(cMap);
            packer.Pack_int64(login_id);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            cMap = Unpacker.Get_byte();
            login_id = Unpacker.Get_int64();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // With empty base text, cMap 0x12 and login_id 255 give "12,ff,".
            s += cMap.ToString("x") + ",";
            s += login_id.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Parsing expects the byte first; text with the id first would fail or assign the
            // wrong values.
            if (!ParseByte(ref p, ref cMap)) return false;
            if (!ParseLong(ref p, ref login_id)) return false;
            return true;
        }
    }
    #endregion

    #region A2M
    /// <summary>
    /// 服务器断线
    /// </summary>
    public class A2M_DisconnectClient : ProtocolToClient
    {
        /// <summary>
        /// The only field of its own, written after the ProtocolToClient base fields.
        /// </summary>
        public UInt64 EndPointID;
        public A2M_DisconnectClient()
            : base()
        {
            // Base construction runs first, then the ID is set.
            ID = ProtocolID.A2M_DisconnectClient;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // An unsigned 64-bit value, and the only field this class adds to the buffer.
            packer.Pack_uint64(EndPointID);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            EndPointID = Unpacker.Get_uint64();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += EndPointID.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reads the single field after any base part has been skipped.
            if (!ParseULong(ref p, ref EndPointID)) return false;
            return true;
        }
    }
    #endregion

    #region A2M
    /// <summary>
    /// Wraps one M2C_PointsData after the ProtocolToClient base fields.
    /// </summary>
    public class A2M_PointsData : ProtocolToClient
    {
        /// <summary>
        /// Must be non-null before DefaultToString, which calls its ToString.
        /// </summary>
        public M2C_PointsData aPointsData;

        public A2M_PointsData()
            : base()
        {
            ID = ProtocolID.A2M_PointsData;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The nested data is packed without its own ID, because the flag is false.
            packer.PackProtocolBase(aPointsData, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The matching false flag reads the nested data back.
            aPointsData = Unpacker.GetProtocolBase<M2C_PointsData>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += "{" + aPointsData.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns aPointsData every time this line runs, whether or not parsing succeeds.
            if (!ParseProtocol(ref p, out aPointsData)) return false;
            return true;
        }
    }
    #endregion

    #region A2M
    /// <summary>
    /// Wraps one M2C_AccResData after the ProtocolToClient base fields.
    /// </summary>
    public class A2M_AccResData : ProtocolToClient
    {
        /// <summary>
        /// Must be non-null before DefaultToString, which calls its ToString.
        /// </summary>
        public M2C_AccResData aAccResData;

        public A2M_AccResData()
            : base()
        {
            ID = ProtocolID.A2M_AccResData;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The nested data is packed without its own ID, because the flag is false.
            packer.PackProtocolBase(aAccResData, false);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The matching false flag reads the nested data back.
            aAccResData = Unpacker.GetProtocolBase<M2C_AccResData>(false);
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += "{" + aAccResData.ToString() + "},";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns aAccResData every time this line runs, whether or not parsing succeeds.
            if (!ParseProtocol(ref p, out aAccResData)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// /清空数据
    /// </summary>
    public class M2A_ResetTime : ProtocolBase
    {
        /// <summary>
        /// Written before lResetTime; both are signed 64-bit values.
        /// </summary>
        public long login_id;
        public long lResetTime;
        public M2A_ResetTime()
        {
            ID = ProtocolID.M2A_ResetTime;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // Both fields share a type, so swapping their order on one side alone would not fail
            // to unpack; it would quietly exchange the two values.
            packer.Pack_int64(lResetTime);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            lResetTime = Unpacker.Get_int64();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // With empty base text, login_id 16 and lResetTime 255 give "10,ff,".
            s += login_id.ToString("x") + ",";
            s += lResetTime.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Parsed in write order; if login_id fails, lResetTime keeps its old value.
            if (!ParseLong(ref p, ref login_id)) return false;
            if (!ParseLong(ref p, ref lResetTime)) return false;
            return true;
        }
    }
    #endregion

    #region M2A
    /// <summary>
    /// /重置时间改变
    /// </summary>
    public class M2A_UpdateServerValue : ProtocolBase
    {
        /// <summary>
        /// The single signed 64-bit field of its own.
        /// </summary>
        public long lResetTime;
        public M2A_UpdateServerValue()
        {
            ID = ProtocolID.M2A_UpdateServerValue;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The whole body after the base fields is this one value.
            packer.Pack_int64(lResetTime);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            lResetTime = Unpacker.Get_int64();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // Lowercase hex, so 4096 becomes "1000".
            s += lResetTime.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // On failure the method returns false and lResetTime may keep its old value.
            if (!ParseLong(ref p, ref lResetTime)) return false;
            return true;
        }
    }
    #endregion
    #region M2C
    /// <summary>
    /// Holds a note id, a string array of parameters and an action type, in that order in binary
    /// and in text.
    /// </summary>
    public class M2C_Note : ProtocolBase
    {
        public uint uNoteID;
        /// <summary>
        /// Written with PackArray and read with GetArray_string; what a null or empty array turns
        /// into is decided by those helpers.
        /// </summary>
        public string[] Params;
        public uint actType;

        public M2C_Note()
        {
            ID = ProtocolID.M2C_Note;
        }

        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_uint32(uNoteID);
            // The array sits between two 32-bit values, so its encoded length decides where
            // actType begins.
            packer.PackArray(Params);
            packer.Pack_uint32(actType);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            uNoteID = Unpacker.Get_uint32();
            // Read in the same order as written: the id, the array, then actType.
            Params = Unpacker.GetArray_string();
            actType = Unpacker.Get_uint32();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += uNoteID.ToString("x") + ",";
            // ArrayToString builds the array's text, and the comma is added after it.
            s += ArrayToString(Params) + ",";
            s += actType.ToString("x") + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            if (!ParseUInt(ref p, ref uNoteID)) return false;
            // ParseArray assigns Params through out, so the old array is replaced whenever this
            // line runs.
            if (!ParseArray(ref p, out Params)) return false;
            if (!ParseUInt(ref p, ref actType)) return false;
            return true;
        }
    }
    #endregion

    #region M2C
    /// <summary>
    /// 取到DB中的物品数据
    /// </summary>
    public class M2C_Items : ProtocolBase
    {
        /// <summary>
        /// Packed as an array of ProtocolBase and read back as typed DB_ITEM_DATA elements.
        /// </summary>
        public DB_ITEM_DATA[] dbItemDatas;

        public M2C_Items()
        {
            ID = ProtocolID.M2C_Items;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The cast uses C# array covariance: no elements are copied, and a null array stays
            // null.
            packer.PackArray((ProtocolBase[])dbItemDatas);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The type argument tells the unpacker which element type to build for each entry.
            dbItemDatas = Unpacker.GetArray_ProtocolBase<DB_ITEM_DATA>();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            // Uses the same covariant cast as PackMembers so that one ArrayToString overload
            // handles the elements.
            s += ArrayToString((ProtocolBase[])dbItemDatas) + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns dbItemDatas through out every time this line runs.
            if (!ParseArray(ref p, out dbItemDatas)) return false;
            return true;
        }
    }
    #endregion

    #region M2C
    /// <summary>
    /// 取到DB中的商店数据
    /// </summary>
    public class M2C_ShopData : ProtocolBase
    {
        /// <summary>
        /// Packed as an array of ProtocolBase and read back as typed DB_SHOP_DATA elements.
        /// </summary>
        public DB_SHOP_DATA[] dbShopDatas;

        public M2C_ShopData()
        {
            ID = ProtocolID.M2C_ShopData;
        }
        public override void DefaultPack(bool packID)
        {
            var packer = new BinaryPacker();
            if (packID) packer.PackU32((System.UInt32)(ID));
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // A covariant cast with no copying; the array must hold only DB_SHOP_DATA or
            // subclasses, as its static type requires.
            packer.PackArray((ProtocolBase[])dbShopDatas);
        }
        public override void DefaultUnpack(byte[] UnpackData, bool unpackID)
        {
            var unpacker = new BinaryUnpacker(UnpackData);
            if (unpackID) ID = (ProtocolID)unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // The type argument tells the unpacker which element type to build for each entry.
            dbShopDatas = Unpacker.GetArray_ProtocolBase<DB_SHOP_DATA>();
        }
        public override string DefaultToString()
        {
            var s = base.DefaultToString();
            if (s != String.Empty) s = "{" + s + "},";
            s += ArrayToString((ProtocolBase[])dbShopDatas) + ",";
            return s;
        }
        public override bool DefaultParse(ref string p)
        {
            if (p == String.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (!base.DefaultParse(ref p)) return false;
                var i = p.IndexOf("},");
                if (i >= 0) p = p.Substring(i + 2);
            }
            // Reassigns dbShopDatas through out every time this line runs.
            if (!ParseArray(ref p, out dbShopDatas)) return false;
            return true;
        }
    }
    #endregion
}
