/*
 * Defines message classes that each derive from ProtocolBase, set their ProtocolID in the
 * constructor, and convert their public fields to and from a binary buffer and a comma-separated
 * text form. For binary, DefaultPack can first write the ID as a uint, then calls PackMembers,
 * which writes the base members before this class's fields, and stores the buffer in Data.
 * DefaultUnpack reverses this and records in UnpackedIndex how far reading got. For text,
 * DefaultToString wraps any base text in braces before the class's own fields. DefaultParse
 * consumes that same layout from a string passed by ref. Within each class, PackMembers,
 * UnpackMembers, DefaultToString and DefaultParse must list fields in the same order, or the round
 * trip breaks.
 */
using System;


namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Carries a result byte, a nested DB_SAVEPOINT_DATA record and a position byte. The nested
    /// record is written inline between the two bytes. UnpackMembers names its type as a generic
    /// argument, so this class fixes what type is expected at that spot in the stream.
    /// </summary>
    public class M2C_GetSavePoint : ProtocolBase
    {
		/// <summary>
		/// The constructor assigns ID, so DefaultPack with packID true writes this message's
		/// ProtocolID without the caller setting it.
		/// </summary>
		public M2C_GetSavePoint()
        {
           ID = ProtocolID.M2C_GetSavePoint;
        }

		/// <summary>
		/// Four byte codes, 0 to 3, declared beside cResultType. No method in this class compares
		/// against them, so pack and unpack carry any byte value in cResultType unchanged.
		/// </summary>
		public const byte cCanGetPoint = 0;
		public const byte cCantGetPointByNumber = 1;
		public const byte cCantGetPointByTime = 2;
		public const byte cBuyGetPoint = 3;
        public byte cResultType;
        public DB_SAVEPOINT_DATA SavePointData;
        public byte cPosition;
        /// <summary>
        /// A new packer is made on each call, so Data is replaced rather than appended to. With
        /// packID true the ID leads the buffer. The reader must then unpack with unpackID true, or
        /// the ID bytes are taken as cResultType and every later field shifts.
        /// </summary>
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            // Base members always come first, both here and in UnpackMembers; that shared order is
            // what lets the bytes decode back into the same fields.
            base.PackMembers (ref packer);

            packer.Pack_byte(cResultType);
            // The record's members sit between cResultType and cPosition, so cPosition can only be
            // read after the whole nested record is consumed.
            packer.PackProtocolBase(this.SavePointData, false);
            packer.Pack_byte(cPosition);
        }


        /// <summary>
        /// Reading starts at the beginning of UnpackData, and unpackID must match the packID used
        /// when writing. Afterwards UnpackedIndex holds the unpacker's Index past the last field,
        /// which tells the caller where this message ended in the buffer.
        /// </summary>
        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                // Casting to the enum accepts any uint, so an ID with no matching ProtocolID
                // member still unpacks without error and overwrites the ID the constructor set.
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            // Same order as PackMembers: result byte, nested record, then position byte.
            this.cResultType = Unpacker.Get_byte();
            this.SavePointData = Unpacker.GetProtocolBase<DB_SAVEPOINT_DATA>(false);
            this.cPosition = Unpacker.Get_byte();
        }

        /// <summary>
        /// Non-empty base text is wrapped as {base}, and each byte follows in lowercase hex with a
        /// trailing comma. Example with empty base text: cResultType 2, cPosition 10 and a record
        /// that prints X give 2,{X},a,. SavePointData must be non-null, because ToString is called
        /// on it directly.
        /// </summary>
        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            // The closing "}," written here is the marker DefaultParse later searches for to skip
            // past the base section.
            if (s != string.Empty) s = "{" + s + "},";

            s += cResultType.ToString("x") + ",";
            s += "{" + SavePointData.ToString() + "},";
            s += cPosition.ToString("x") + ",";
            return s;
        }

        /// <summary>
        /// p is passed by ref so each step can shorten it and a caller can keep parsing what is
        /// left. An empty p returns true and leaves every field as it was. A leading brace marks
        /// base text: base.DefaultParse runs on it, then everything up to and including the first
        /// "}," is dropped. The first field that fails to parse makes the method return false
        /// without reading the rest.
        /// </summary>
        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseByte(ref p, ref this.cResultType)) return false;
            // ParseProtocol takes an out parameter, so SavePointData is assigned whenever the call
            // returns, even when it reports failure.
            if (!ParseProtocol<DB_SAVEPOINT_DATA>(ref p, out this.SavePointData)) return false;
            if (!ParseByte(ref p, ref this.cPosition)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a position byte and a login_id that is a string here, unlike the long login_id in
    /// C2M_MapLogin and the authentication messages.
    /// </summary>
    public class C2M_BuyGetPoint : ProtocolBase
    {
		public C2M_BuyGetPoint()
        {
           ID = ProtocolID.C2M_BuyGetPoint;
        }

        public byte cPosition;
        public string login_id;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // cPosition precedes login_id on the wire; UnpackMembers and DefaultParse read them in
            // that same order.
            packer.Pack_byte(cPosition);
            packer.Pack_string(login_id);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.cPosition = Unpacker.Get_byte();
            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += cPosition.ToString("x") + ",";
            // String concatenation treats a null login_id as empty, so an unset login_id prints as
            // a bare comma.
            s += login_id + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseByte(ref p, ref this.cPosition)) return false;
            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries one flag, bZeus, and a string login_id, packed in that order after the base members.
    /// </summary>
    public class C2M_SelectGodWnd : ProtocolBase
    {
		public C2M_SelectGodWnd()
        {
           ID = ProtocolID.C2M_SelectGodWnd;
        }

        public bool bZeus;
        public string login_id;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_boolean(bZeus);
            packer.Pack_string(login_id);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.bZeus = Unpacker.Get_boolean();
            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            // Booleans are written as 1 or 0 rather than True or False. With empty base text, a
            // true bZeus and login_id abc give 1,abc,.
            s += bZeus == true?"1,":"0,";
            s += login_id + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseBool(ref p, ref this.bZeus)) return false;
            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// The body is a single nested DB_GODHOUSE_DATA record placed after the base members, with no
    /// other fields.
    /// </summary>
    public class M2C_SelectGodWnd : ProtocolBase
    {
		public M2C_SelectGodWnd()
        {
           ID = ProtocolID.M2C_SelectGodWnd;
        }

        public DB_GODHOUSE_DATA GodHouseData;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.PackProtocolBase(this.GodHouseData, false);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.GodHouseData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            // GodHouseData must be set before this call, since ToString is invoked on it directly
            // and a null reference would throw.
            s += "{" + GodHouseData.ToString() + "},";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            // Because the parameter is out, GodHouseData is replaced on every return from this
            // call, whether it succeeds or fails.
            if (!ParseProtocol<DB_GODHOUSE_DATA>(ref p, out this.GodHouseData)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a numeric login_id and an oldAccount string. oldAccount starts as string.Empty, so a
    /// message that never sets it prints an empty field and hands Pack_string an empty string
    /// rather than null.
    /// </summary>
    public class C2M_MapLogin : ProtocolBase
    {
		public C2M_MapLogin()
        {
           ID = ProtocolID.C2M_MapLogin;
        }

        public long login_id;
        public string oldAccount = string.Empty;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // login_id is a signed 64-bit value in this class, packed with Pack_int64 and read
            // back with Get_int64.
            packer.Pack_int64(login_id);
            packer.Pack_string(oldAccount);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.login_id = Unpacker.Get_int64();
            this.oldAccount = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            // Signed longs print in hex as two's complement: 255 gives ff, and -1 gives
            // ffffffffffffffff.
            s += login_id.ToString("x") + ",";
            s += oldAccount + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            // login_id is parsed before oldAccount, matching the order DefaultToString writes
            // them.
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseString(ref p, ref this.oldAccount)) return false;
            return true;
        }
    }
    /// <summary>
    /// Pairs a signed login_id with an unsigned EndPointID, packed as int64 and uint64 and read
    /// back with the matching getters in the same order.
    /// </summary>
    public class M2A_PlayerAuth : ProtocolBase
    {
		public M2A_PlayerAuth()
        {
           ID = ProtocolID.M2A_PlayerAuth;
        }

        public long login_id;
        public ulong EndPointID;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.login_id = Unpacker.Get_int64();
            this.EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += login_id.ToString("x") + ",";
            // EndPointID is unsigned, so its hex text never carries a sign; 4096, for example,
            // prints as 1000.
            s += EndPointID.ToString("x") + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a success flag, the same login_id and EndPointID fields as M2A_PlayerAuth, and a
    /// nested PlayerDBData record. The record is packed, unpacked and printed whatever is_succeeded
    /// holds. DefaultToString calls ToString on it unconditionally, so it must be non-null for that
    /// call.
    /// </summary>
    public class A2M_PlayerAuth : ProtocolBase
    {
		public A2M_PlayerAuth()
        {
           ID = ProtocolID.A2M_PlayerAuth;
        }

        public bool is_succeeded;
        public long login_id;
        public ulong EndPointID;
        public PlayerDBData playerDBData;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // The wire order is flag, login_id, EndPointID, then the nested record, and
            // UnpackMembers reads it in the same sequence.
            packer.Pack_boolean(is_succeeded);
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
            packer.PackProtocolBase(this.playerDBData, false);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.is_succeeded = Unpacker.Get_boolean();
            this.login_id = Unpacker.Get_int64();
            this.EndPointID = Unpacker.Get_uint64();
            this.playerDBData = Unpacker.GetProtocolBase<PlayerDBData>(false);
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += is_succeeded == true?"1,":"0,";
            s += login_id.ToString("x") + ",";
            s += EndPointID.ToString("x") + ",";
            // Example with empty base text: true, login_id 16, EndPointID 1 and a record printing
            // R give 1,10,1,{R},.
            s += "{" + playerDBData.ToString() + "},";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseBool(ref p, ref this.is_succeeded)) return false;
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            // The out parameter means playerDBData is overwritten whenever this call returns, even
            // on failure.
            if (!ParseProtocol<PlayerDBData>(ref p, out this.playerDBData)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a success flag followed by a nested M2C_SelfData record. The record is written
    /// inline after the flag whether or not is_succeeded is true.
    /// </summary>
    public class M2C_MapLogin : ProtocolBase
    {
		public M2C_MapLogin()
        {
           ID = ProtocolID.M2C_MapLogin;
        }

        public bool is_succeeded;
        public M2C_SelfData SelfData;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_boolean(is_succeeded);
            packer.PackProtocolBase(this.SelfData, false);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.is_succeeded = Unpacker.Get_boolean();
            this.SelfData = Unpacker.GetProtocolBase<M2C_SelfData>(false);
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += is_succeeded == true?"1,":"0,";
            // SelfData must be non-null here, because its ToString is called directly.
            s += "{" + SelfData.ToString() + "},";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseBool(ref p, ref this.is_succeeded)) return false;
            if (!ParseProtocol<M2C_SelfData>(ref p, out this.SelfData)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a name, a cSex byte and a string login_id, kept in that order on the wire and in
    /// text.
    /// </summary>
    public class C2M_CreateRole : ProtocolBase
    {
		public C2M_CreateRole()
        {
           ID = ProtocolID.C2M_CreateRole;
        }

        public string pName;
        public byte cSex;
        public string login_id;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_string(pName);
            packer.Pack_byte(cSex);
            packer.Pack_string(login_id);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.pName = Unpacker.Get_string();
            this.cSex = Unpacker.Get_byte();
            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            // pName is written as-is with only a trailing comma after it; a null pName becomes an
            // empty field.
            s += pName + ",";
            s += cSex.ToString("x") + ",";
            s += login_id + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            // The three fields are parsed in the order DefaultToString writes them: pName, cSex,
            // login_id.
            if (!ParseString(ref p, ref this.pName)) return false;
            if (!ParseByte(ref p, ref this.cSex)) return false;
            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// Has the same pName and cSex as C2M_CreateRole, but login_id is a long here rather than a
    /// string, and an EndPointID follows it.
    /// </summary>
    public class M2A_CreateRole : ProtocolBase
    {
		public M2A_CreateRole()
        {
           ID = ProtocolID.M2A_CreateRole;
        }

        public string pName;
        public byte cSex;
        public long login_id;
        public ulong EndPointID;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // The order is pName, cSex, login_id, EndPointID; UnpackMembers and DefaultParse
            // follow the same sequence.
            packer.Pack_string(pName);
            packer.Pack_byte(cSex);
            packer.Pack_int64(login_id);
            packer.Pack_uint64(EndPointID);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.pName = Unpacker.Get_string();
            this.cSex = Unpacker.Get_byte();
            this.login_id = Unpacker.Get_int64();
            this.EndPointID = Unpacker.Get_uint64();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += pName + ",";
            s += cSex.ToString("x") + ",";
            s += login_id.ToString("x") + ",";
            s += EndPointID.ToString("x") + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseString(ref p, ref this.pName)) return false;
            if (!ParseByte(ref p, ref this.cSex)) return false;
            if (!ParseLong(ref p, ref this.login_id)) return false;
            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries EndPointID, an int result and a name. pName starts as string.Empty, so an instance
    /// that never sets it prints an empty name field.
    /// </summary>
    public class A2M_CreateRoleSuccess : ProtocolBase
    {
		public A2M_CreateRoleSuccess()
        {
           ID = ProtocolID.A2M_CreateRoleSuccess;
        }

        public ulong EndPointID;
        public int result;
        public string pName = string.Empty;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // EndPointID is written first, then result as int32, then pName; UnpackMembers reads
            // them back in exactly this order.
            packer.Pack_uint64(EndPointID);
            packer.Pack_int32(result);
            packer.Pack_string(pName);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.EndPointID = Unpacker.Get_uint64();
            this.result = Unpacker.Get_int32();
            this.pName = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += EndPointID.ToString("x") + ",";
            // Ints print in hex with two's complement for negatives: 16 gives 10 and -1 gives
            // ffffffff.
            s += result.ToString("x") + ",";
            s += pName + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseULong(ref p, ref this.EndPointID)) return false;
            if (!ParseInt(ref p, ref this.result)) return false;
            if (!ParseString(ref p, ref this.pName)) return false;
            return true;
        }
    }
    /// <summary>
    /// Holds the same result and pName as A2M_CreateRoleSuccess without EndPointID. Here pName has
    /// no initializer and is null until assigned.
    /// </summary>
    public class M2C_CreateRoleSuccess : ProtocolBase
    {
		public M2C_CreateRoleSuccess()
        {
           ID = ProtocolID.M2C_CreateRoleSuccess;
        }

        public int result;
        public string pName;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // result is packed before pName, matching UnpackMembers and DefaultParse.
            packer.Pack_int32(result);
            packer.Pack_string(pName);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.result = Unpacker.Get_int32();
            this.pName = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += result.ToString("x") + ",";
            s += pName + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseInt(ref p, ref this.result)) return false;
            if (!ParseString(ref p, ref this.pName)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a nested DB_RUNE_DATA record followed by a bDelete flag. Because the record comes
    /// first, the flag is read only after the whole record has been unpacked.
    /// </summary>
    public class M2C_UpdateRuneData : ProtocolBase
    {
		public M2C_UpdateRuneData()
        {
           ID = ProtocolID.M2C_UpdateRuneData;
        }

        public DB_RUNE_DATA RuneData;
        public bool bDelete;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            // The nested record's members are written inline, and bDelete follows directly after
            // them.
            packer.PackProtocolBase(this.RuneData, false);
            packer.Pack_boolean(bDelete);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.RuneData = Unpacker.GetProtocolBase<DB_RUNE_DATA>(false);
            this.bDelete = Unpacker.Get_boolean();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += "{" + RuneData.ToString() + "},";
            // With empty base text, a record printing R and a true bDelete give {R},1,.
            s += bDelete == true?"1,":"0,";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            // The record comes first and then the flag, mirroring DefaultToString.
            if (!ParseProtocol<DB_RUNE_DATA>(ref p, out this.RuneData)) return false;
            if (!ParseBool(ref p, ref this.bDelete)) return false;
            return true;
        }
    }
    /// <summary>
    /// Carries only a string login_id after the base members.
    /// </summary>
    public class C2M_RequestHeroData : ProtocolBase
    {
		public C2M_RequestHeroData()
        {
           ID = ProtocolID.C2M_RequestHeroData;
        }

        public string login_id;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_string(login_id);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            // A null login_id prints as an empty field, so the output is just a comma.
            s += login_id + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            // Empty input leaves login_id untouched and still counts as success.
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }
    /// <summary>
    /// Has the same body layout as C2M_RequestHeroData, a single string login_id, but its own
    /// ProtocolID. On the wire the two differ in the ID written when packID is true.
    /// </summary>
    public class C2M_RequestQuestData : ProtocolBase
    {
		public C2M_RequestQuestData()
        {
           ID = ProtocolID.C2M_RequestQuestData;
        }

        public string login_id;
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if (packID)
            {
                packer.PackU32((uint)this.ID);
            }

            PackMembers(ref packer);
			Data = packer.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers (ref packer);

            packer.Pack_string(login_id);
        }


        public override void DefaultUnpack( byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if (unpackID)
            {
                ID = (ProtocolID)unpacker.GetU32();
            }
            UnpackMembers(ref unpacker);
			UnpackedIndex = unpacker.Index;
        }

        public override void UnpackMembers (ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers (ref Unpacker);

            // The only field, read right after the base members, as PackMembers wrote it.
            this.login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();

            if (s != string.Empty) s = "{" + s + "},";

            s += login_id + ",";
            return s;
        }

        public override bool DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;

            if (p[0] == '{')
            {
                p = p.Substring(1);

                if (!base.DefaultParse(ref p)) return false;
                int index = p.IndexOf("},");
                if (index >= 0) p = p.Substring(index+2);
            }

            if (!ParseString(ref p, ref this.login_id)) return false;
            return true;
        }
    }
}
