/*
 * Defines message and record types that each move a fixed set of fields between three forms: the
 * object itself, a binary buffer and a comma-separated text line. Every class derives from
 * ProtocolBase and sets its own ProtocolID in its constructor. DefaultPack wraps PackMembers,
 * which writes the base class fields first and then this class's fields in a fixed order, and
 * DefaultUnpack wraps UnpackMembers, which must read them back in exactly that order.
 * DefaultToString and DefaultParse are the matching text pair, with a non-empty base part in
 * braces ahead of this class's fields. Some classes nest others, such as FriendHeroData arrays
 * inside both random-friend messages and DB_INAPPPURCHASE_DATA arrays inside M2A_InAppPurchase, so
 * changing a nested type's layout changes every message that carries it.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// After the base fields, the binary layout is an int64 login id, an array of FriendHeroData,
    /// and then a uint64 endpoint value.
    /// </summary>
    public class A2M_GetRandomFriend: ProtocolBase
    {
        public A2M_GetRandomFriend()
        {
            // DefaultPack writes this value as the leading header when packID is true.
            // DefaultUnpack overwrites it from the buffer when unpackID is true.
            ID = ProtocolID.A2M_GetRandomFriend;
        }

        public long login_id;
        public FriendHeroData[] RandomFriendHeroDatas;
        public UInt64 EndPointID;

        /// <summary>
        /// Builds the whole buffer into Data and replaces any earlier buffer. When packID is true,
        /// the ID goes first as an unsigned 32-bit value ahead of the members. The reader must pass
        /// the same choice as unpackID, or every later field is read from the wrong offset.
        /// </summary>
        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            // The packer is passed by ref, so GetBuffer on the next line sees everything
            // PackMembers wrote.
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        /// <summary>
        /// Writes the base fields first, then this class's three fields in the order UnpackMembers
        /// reads them. Moving one line here without moving its partner there shifts every field
        /// after it.
        /// </summary>
        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            packer.PackArray(RandomFriendHeroDatas);
            packer.Pack_uint64(EndPointID);
        }

        /// <summary>
        /// Reads from the start of UnpackData, and unpackID must match the packID used when
        /// packing. Fields are taken from the buffer in order, and bytes beyond the last member are
        /// left unread.
        /// </summary>
        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            // Recorded only after all members, so it counts the optional header plus every field.
            // A caller can use it to see where this message ended in the buffer.
            UnpackedIndex = u.Index;
        }

        /// <summary>
        /// Mirror of PackMembers with the same base-first order and the same types. The array field
        /// is replaced by a new array built from the buffer, not filled in place.
        /// </summary>
        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            RandomFriendHeroDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
            EndPointID = Unpacker.Get_uint64();
        }

        /// <summary>
        /// Produces the text that DefaultParse reads back. A non-empty base part is wrapped as
        /// "{...},". Integers are written in lowercase hex with no prefix, so login_id 255 becomes
        /// "ff," and EndPointID 4096 becomes "1000,". Every field, including the last, ends with a
        /// comma.
        /// </summary>
        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += login_id.ToString("x") + ",";
            // The array text sits between the two hex fields, so DefaultParse must consume all of
            // it before it can read EndPointID.
            s += ArrayToString(RandomFriendHeroDatas) + ",";
            s += EndPointID.ToString("x") + ",";
            return s;
        }

        /// <summary>
        /// Consumes fields from the front of p in the order DefaultToString writes them, and leaves
        /// any remaining text in p for the caller. An empty string returns true without touching
        /// any field. Otherwise it returns false at the first field that fails, and fields parsed
        /// before that point keep their new values.
        /// </summary>
        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            // A leading brace marks the base class part. The brace is stripped, the base parser
            // reads what follows, and then everything up to and including the first "}," is
            // dropped. If no "}," is found, p stays as the base parser left it.
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            // From here on, fields are read strictly in declaration order: login_id, the array,
            // then EndPointID.
            if (ParseLong(ref p, ref login_id) == false)
                return false;
            if (ParseArray<FriendHeroData>(ref p, out RandomFriendHeroDatas) == false)
                return false;
            if (ParseULong(ref p, ref EndPointID) == false)
                return false;
            return true;
        }

    }
    /// <summary>
    /// After the base fields, carries only an array of FriendHeroData. It uses the same element
    /// type as A2M_GetRandomFriend, so a change to FriendHeroData alters both messages.
    /// </summary>
    public class M2C_GetRandomFriend: ProtocolBase
    {
        public M2C_GetRandomFriend()
        {
            ID = ProtocolID.M2C_GetRandomFriend;
        }

        /// <summary>
        /// Not initialized, so a new instance holds null here until it is assigned or unpacked.
        /// </summary>
        public FriendHeroData[] RandomFriendHeroDatas;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // This is the only member written after the base fields.
            packer.PackArray(RandomFriendHeroDatas);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            // Builds a new array from the buffer and discards whatever array was held before.
            RandomFriendHeroDatas = Unpacker.GetArray_ProtocolBase<FriendHeroData>();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            // The output is the base block, if any, then the array text and one trailing comma.
            s += ArrayToString(RandomFriendHeroDatas) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            // The array is the only field after the optional base block, so success here means the
            // whole message parsed.
            if (ParseArray<FriendHeroData>(ref p, out RandomFriendHeroDatas) == false)
                return false;
            return true;
        }

    }
    /// <summary>
    /// Holds two strings and a 32-bit icon id, packed and printed in the order pTalk, pName,
    /// uIconID.
    /// </summary>
    public class TalkObj: ProtocolBase
    {
        public TalkObj()
        {
            ID = ProtocolID.TalkObj;
        }

        /// <summary>
        /// This overload assigns the three fields after the parameterless constructor has set
        /// ID.
        /// </summary>
        public TalkObj(string Talk, string Name, UInt32 IconID) : this()
        {
            pTalk = Talk;
            pName = Name;
            uIconID = IconID;
        }

        /// <summary>
        /// Both strings stay null when the parameterless constructor is used alone, unlike the
        /// string fields of FriendHeroData, which start empty.
        /// </summary>
        public string pTalk;
        public string pName;
        public UInt32 uIconID;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The two strings are written before the number, and UnpackMembers reads them in the
            // same order. Swapping the pTalk and pName lines on only one side would exchange their
            // values silently, since both are strings.
            packer.Pack_string(pTalk);
            packer.Pack_string(pName);
            packer.Pack_uint32(uIconID);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pTalk = Unpacker.Get_string();
            pName = Unpacker.Get_string();
            uIconID = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            // Strings are written as they are, with no quotes, followed by a comma.
            s += pTalk + ",";
            s += pName + ",";
            // For example, an icon id of 10 is written as "a," and 255 as "ff,".
            s += uIconID.ToString("x") + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref pTalk) == false)
                return false;
            if (ParseString(ref p, ref pName) == false)
                return false;
            // ParseUInt fills the unsigned icon field that DefaultToString wrote in hex.
            if (ParseUInt(ref p, ref uIconID) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// One friend entry made of an invite id string, a friend name string, a nested DB_HERO_DATA
    /// record and a type byte.
    /// </summary>
    public class FriendHeroData: ProtocolBase
    {
        public FriendHeroData()
        {
            ID = ProtocolID.FriendHeroData;
        }

        /// <summary>
        /// These start as empty strings and a new DB_HERO_DATA, so a freshly built entry has no
        /// null members when it is packed or turned into text.
        /// </summary>
        public string pInviteID = string.Empty;
        public string pFriendName = string.Empty;
        public DB_HERO_DATA HeroData = new DB_HERO_DATA();
        /// <summary>
        /// Packed as a single byte. In text it is hex, so 12 becomes "c," and 255 becomes "ff,".
        /// </summary>
        public byte cFriendType;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteID);
            packer.Pack_string(pFriendName);
            // The nested record is written through PackProtocolBase with false, and UnpackMembers
            // reads it with GetProtocolBase using false as well. The two flags must stay equal, or
            // the byte that follows is read from the wrong position.
            packer.PackProtocolBase(HeroData, false);
            packer.Pack_byte(cFriendType);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pInviteID = Unpacker.Get_string();
            pFriendName = Unpacker.Get_string();
            // Replaces the DB_HERO_DATA instance created by the field initializer with one built
            // from the buffer.
            HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>(false);
            cFriendType = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += pInviteID + ",";
            s += pFriendName + ",";
            // The nested record's own ToString is wrapped in braces and followed by a comma.
            // ParseProtocol<DB_HERO_DATA> reads this part in DefaultParse.
            s += "{" + HeroData.ToString() + "},";
            s += cFriendType.ToString("x") + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref pInviteID) == false)
                return false;
            if (ParseString(ref p, ref pFriendName) == false)
                return false;
            // The nested record is parsed in the same position it holds in DefaultToString: after
            // both strings and before the type byte.
            if (ParseProtocol<DB_HERO_DATA>(ref p, out HeroData) == false)
                return false;
            if (ParseByte(ref p, ref cFriendType) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// One friend's land data: an invite id string, a nested DB_GODHOUSE_DATA and an array of
    /// DB_HERO_DATA, in that order in both binary and text form.
    /// </summary>
    public class FriendLandData: ProtocolBase
    {
        public FriendLandData()
        {
            ID = ProtocolID.FriendLandData;
        }

        /// <summary>
        /// Not initialized, unlike pInviteID in FriendHeroData, so it is null until assigned or
        /// unpacked.
        /// </summary>
        public string pInviteID;
        public DB_GODHOUSE_DATA LandData = new DB_GODHOUSE_DATA();
        /// <summary>
        /// Starts as an empty array, so a new instance packs a zero-length array rather than
        /// holding null.
        /// </summary>
        public DB_HERO_DATA[] PatrolTeam = {};

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(pInviteID);
            // Uses the same false flag as the GetProtocolBase call in UnpackMembers. The array
            // after it depends on both sides agreeing.
            packer.PackProtocolBase(LandData, false);
            packer.PackArray(PatrolTeam);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pInviteID = Unpacker.Get_string();
            LandData = Unpacker.GetProtocolBase<DB_GODHOUSE_DATA>(false);
            // Reads the patrol team as a fresh array after the nested land record has been read
            // fully.
            PatrolTeam = Unpacker.GetArray_ProtocolBase<DB_HERO_DATA>();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += pInviteID + ",";
            // The land record is wrapped in braces, the same way FriendHeroData wraps its hero
            // record.
            s += "{" + LandData.ToString() + "},";
            s += ArrayToString(PatrolTeam) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref pInviteID) == false)
                return false;
            if (ParseProtocol<DB_GODHOUSE_DATA>(ref p, out LandData) == false)
                return false;
            if (ParseArray<DB_HERO_DATA>(ref p, out PatrolTeam) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Sends a single string login id after the base fields.
    /// </summary>
    public class C2M_Reconnect : ProtocolBase
    {
        public C2M_Reconnect()
        {
            ID = ProtocolID.C2M_Reconnect;
        }

        /// <summary>
        /// Here login_id is a string, while A2M_GetRandomFriend and M2A_InAppPurchase carry a
        /// 64-bit number under the same name. The binary and text forms therefore differ between
        /// these messages.
        /// </summary>
        public string login_id;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            // The login id is written as it is, with no hex conversion, because it is a string.
            s += login_id + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref login_id) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a single boolean result after the base fields.
    /// </summary>
    public class M2C_Reconnect : ProtocolBase
    {
        public M2C_Reconnect()
        {
            ID = ProtocolID.M2C_Reconnect;
        }

        public Boolean bSuccess;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            // The flag is packed with Pack_boolean and read back with Get_boolean, the matching
            // pair in UnpackMembers.
            packer.Pack_boolean(bSuccess);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            bSuccess = Unpacker.Get_boolean();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            // Written as "1," or "0,", not as the words True or False.
            s += (bSuccess ? 1 : 0) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseBool(ref p, ref bSuccess) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a login id string followed by two string arrays, pJson and then pSignature, in both
    /// binary and text form.
    /// </summary>
    public class C2M_InAppPurchaseGooglePLay : ProtocolBase
    {
        public C2M_InAppPurchaseGooglePLay()
        {
            ID = ProtocolID.C2M_InAppPurchaseGooglePLay;
        }

        public string login_id;
        /// <summary>
        /// Both arrays start empty, so a new instance packs two zero-length arrays instead of
        /// holding null.
        /// </summary>
        public string[] pJson = { };
        public string[] pSignature = { };

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
            // pJson is packed before pSignature, and UnpackMembers reads them in the same order.
            // Swapping either pair would exchange the two arrays silently, since both hold
            // strings.
            packer.PackArray(pJson);
            packer.PackArray(pSignature);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
            // GetArray_string returns a new string array for each field, replacing the initial
            // empty arrays.
            pJson = Unpacker.GetArray_string();
            pSignature = Unpacker.GetArray_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += login_id + ",";
            s += ArrayToString(pJson) + ",";
            s += ArrayToString(pSignature) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref login_id) == false)
                return false;
            // No type argument is given here because the out parameter is already a string array.
            if (ParseArray(ref p, out pJson) == false)
                return false;
            if (ParseArray(ref p, out pSignature) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Carries a string token array and four Int32 point values, packed and printed in the order
    /// pToken, nCurrentPoints, nCurrentFreePoints, nTotalPoints, nTotalFreePoints.
    /// </summary>
    public class M2C_InAppPurchase : ProtocolBase
    {
        public M2C_InAppPurchase()
        {
            ID = ProtocolID.M2C_InAppPurchase;
        }

        /// <summary>
        /// Starts empty, so packing a new instance writes a zero-length array.
        /// </summary>
        public string[] pToken = { };
        public Int32 nCurrentPoints;
        public Int32 nCurrentFreePoints;
        public Int32 nTotalPoints;
        public Int32 nTotalFreePoints;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.PackArray(pToken);
            // The four counters share one type, so the binary layout gives no check against
            // reordering. Their order here must match UnpackMembers, DefaultToString and
            // DefaultParse.
            packer.Pack_int32(nCurrentPoints);
            packer.Pack_int32(nCurrentFreePoints);
            packer.Pack_int32(nTotalPoints);
            packer.Pack_int32(nTotalFreePoints);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            pToken = Unpacker.GetArray_string();
            nCurrentPoints = Unpacker.Get_int32();
            nCurrentFreePoints = Unpacker.Get_int32();
            nTotalPoints = Unpacker.Get_int32();
            nTotalFreePoints = Unpacker.Get_int32();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += ArrayToString(pToken) + ",";
            // Int32 hex formatting of a negative value gives its two's-complement bits, so -1 is
            // written as "ffffffff," and 100 as "64,".
            s += nCurrentPoints.ToString("x") + ",";
            s += nCurrentFreePoints.ToString("x") + ",";
            s += nTotalPoints.ToString("x") + ",";
            s += nTotalFreePoints.ToString("x") + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseArray(ref p, out pToken) == false)
                return false;
            if (ParseInt(ref p, ref nCurrentPoints) == false)
                return false;
            if (ParseInt(ref p, ref nCurrentFreePoints) == false)
                return false;
            if (ParseInt(ref p, ref nTotalPoints) == false)
                return false;
            if (ParseInt(ref p, ref nTotalFreePoints) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// Same shape as the GooglePLay request but without pJson: a login id string and then one
    /// string array.
    /// </summary>
    public class C2M_InAppPurchaseAppStore: ProtocolBase
    {
        public C2M_InAppPurchaseAppStore()
        {
            ID = ProtocolID.C2M_InAppPurchaseAppStore;
        }

        public string login_id;
        /// <summary>
        /// Starts empty, so a new instance packs a zero-length array.
        /// </summary>
        public string[] pSignature = { };

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_string(login_id);
            packer.PackArray(pSignature);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_string();
            // Reads the signature array right after the login string, matching PackMembers.
            pSignature = Unpacker.GetArray_string();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += login_id + ",";
            s += ArrayToString(pSignature) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseString(ref p, ref login_id) == false)
                return false;
            if (ParseArray(ref p, out pSignature) == false)
                return false;
            return true;
        }
    }
    /// <summary>
    /// One purchase record with sixteen fields, packed, unpacked, printed and parsed in their
    /// declaration order from id to paidingame.
    /// </summary>
    public class DB_INAPPPURCHASE_DATA: ProtocolBase
    {
        /// <summary>
        /// A byte-backed enum numbered from 0: GOOGLEPLAY is 0, APPSTORE 1, MYCARDONLINE 2,
        /// MYCARDUSINGCARD 3 and OTHER 4. The type field below is a plain byte, so an enum value is
        /// stored by casting and travels as its number.
        /// </summary>
        public enum PurchaseType : byte
        {
            GOOGLEPLAY = 0,
            APPSTORE,
            MYCARDONLINE,
            MYCARDUSINGCARD,
            OTHER,
        }
        public DB_INAPPPURCHASE_DATA()
        {
            ID = ProtocolID.DB_INAPPPURCHASE_DATA;
        }
        /// <summary>
        /// Packed as int32, while aid on the next line is packed as int64. The two are not
        /// interchangeable.
        /// </summary>
        public Int32 id;
        public long aid;
        public string account;
        public string playerName;
        public string orderID;
        public string productID;
        /// <summary>
        /// Six Int32 values follow in the order point, beforePoint, afterPoint, freepoint,
        /// beforeFreePoint, afterFreePoint. Because they share a type, swapping two of them in one
        /// method but not the others would exchange their values with no error.
        /// </summary>
        public Int32 point;
        public Int32 beforePoint;
        public Int32 afterPoint;
        public Int32 freepoint;
        public Int32 beforeFreePoint;
        public Int32 afterFreePoint;
        /// <summary>
        /// The only floating-point field. It is packed with Pack_double and read with Get_double.
        /// </summary>
        public double time;
        public string token;
        /// <summary>
        /// Holds the raw byte. For example, APPSTORE is stored as 1 and printed as "1,".
        /// </summary>
        public byte type;
        public bool paidingame ;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int32(id);
            packer.Pack_int64(aid);
            // Four strings in a row: account, playerName, orderID, productID. Their order must
            // match UnpackMembers exactly.
            packer.Pack_string(account);
            packer.Pack_string(playerName);
            packer.Pack_string(orderID);
            packer.Pack_string(productID);
            packer.Pack_int32(point);
            packer.Pack_int32(beforePoint);
            packer.Pack_int32(afterPoint);
            packer.Pack_int32(freepoint);
            packer.Pack_int32(beforeFreePoint);
            packer.Pack_int32(afterFreePoint);
            packer.Pack_double(time);
            packer.Pack_string(token);
            // The byte and then the boolean close the record. Nothing is written after paidingame.
            packer.Pack_byte(type);
            packer.Pack_boolean(paidingame);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            id = Unpacker.Get_int32();
            aid = Unpacker.Get_int64();
            account = Unpacker.Get_string();
            playerName = Unpacker.Get_string();
            orderID = Unpacker.Get_string();
            productID = Unpacker.Get_string();
            point = Unpacker.Get_int32();
            beforePoint = Unpacker.Get_int32();
            afterPoint = Unpacker.Get_int32();
            freepoint = Unpacker.Get_int32();
            beforeFreePoint = Unpacker.Get_int32();
            afterFreePoint = Unpacker.Get_int32();
            time = Unpacker.Get_double();
            token = Unpacker.Get_string();
            type = Unpacker.Get_byte();
            paidingame = Unpacker.Get_boolean();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += id.ToString("x") + ",";
            s += aid.ToString("x") + ",";
            s += account + ",";
            s += playerName + ",";
            s += orderID + ",";
            s += productID + ",";
            s += point.ToString("x") + ",";
            s += beforePoint.ToString("x") + ",";
            s += afterPoint.ToString("x") + ",";
            s += freepoint.ToString("x") + ",";
            s += beforeFreePoint.ToString("x") + ",";
            s += afterFreePoint.ToString("x") + ",";
            // This is the only numeric field not written in hex. It uses the default ToString
            // format of double.
            s += time.ToString() + ",";
            s += token + ",";
            s += type.ToString("x") + ",";
            // Written as "1," or "0,", matching the boolean form used in M2C_Reconnect.
            s += (paidingame ? 1 : 0) + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseInt(ref p, ref id) == false)
                return false;
            if (ParseLong(ref p, ref aid) == false)
                return false;
            if (ParseString(ref p, ref account) == false)
                return false;
            if (ParseString(ref p, ref playerName) == false)
                return false;
            if (ParseString(ref p, ref orderID) == false)
                return false;
            if (ParseString(ref p, ref productID) == false)
                return false;
            if (ParseInt(ref p, ref point) == false)
                return false;
            if (ParseInt(ref p, ref beforePoint) == false)
                return false;
            if (ParseInt(ref p, ref afterPoint) == false)
                return false;
            if (ParseInt(ref p, ref freepoint) == false)
                return false;
            if (ParseInt(ref p, ref beforeFreePoint) == false)
                return false;
            if (ParseInt(ref p, ref afterFreePoint) == false)
                return false;
            // ParseDouble reads the time text written by the default ToString, in the same
            // position between the last counter and token.
            if (ParseDouble(ref p, ref time) == false)
                return false;
            if (ParseString(ref p, ref token) == false)
                return false;
            if (ParseByte(ref p, ref type) == false)
                return false;
            if (ParseBool(ref p, ref paidingame) == false)
                return false;

            return true;
        }
    }
    /// <summary>
    /// Carries a 64-bit login id, an array of purchase records and four Int32 totals, in that
    /// order.
    /// </summary>
    public class M2A_InAppPurchase: ProtocolBase
    {
        public M2A_InAppPurchase()
        {
            ID = ProtocolID.M2A_InAppPurchase;
        }

        /// <summary>
        /// A 64-bit number here, while the purchase requests carry login_id as a string.
        /// </summary>
        public Int64 login_id;
        /// <summary>
        /// Not initialized, so a new instance holds null here until assigned or unpacked.
        /// </summary>
        public DB_INAPPPURCHASE_DATA[] allInAppPurchaseDBData;
        public Int32 nCurrentPoints;
        public Int32 nCurrentFreePoints;
        public Int32 nTotalAddPoints;
        public Int32 nTotalAddFreePoints;

        public override void DefaultPack(Boolean packID)
        {
            var p = new BinaryPacker();
            if (packID)
                p.PackU32((UInt32)ID);
            PackMembers(ref p);
            Data = p.GetBuffer();
        }

        public override void PackMembers(ref BinaryPacker packer)
        {
            base.PackMembers(ref packer);
            packer.Pack_int64(login_id);
            // Each element is packed with the full sixteen-field layout of DB_INAPPPURCHASE_DATA,
            // so the four totals start only after the last record.
            packer.PackArray(allInAppPurchaseDBData);
            packer.Pack_int32(nCurrentPoints);
            packer.Pack_int32(nCurrentFreePoints);
            packer.Pack_int32(nTotalAddPoints);
            packer.Pack_int32(nTotalAddFreePoints);
        }

        public override void DefaultUnpack(byte[] UnpackData, Boolean unpackID)
        {
            var u = new BinaryUnpacker(UnpackData);
            if (unpackID)
                ID = (ProtocolID)u.GetU32();
            UnpackMembers(ref u);
            UnpackedIndex = u.Index;
        }

        public override void UnpackMembers(ref BinaryUnpacker Unpacker)
        {
            base.UnpackMembers(ref Unpacker);
            login_id = Unpacker.Get_int64();
            // Builds each record through DB_INAPPPURCHASE_DATA's own unpacking. A layout change
            // there shifts the four totals read next.
            allInAppPurchaseDBData = Unpacker.GetArray_ProtocolBase<DB_INAPPPURCHASE_DATA>();
            nCurrentPoints = Unpacker.Get_int32();
            nCurrentFreePoints = Unpacker.Get_int32();
            nTotalAddPoints = Unpacker.Get_int32();
            nTotalAddFreePoints = Unpacker.Get_int32();
        }

        public override string DefaultToString()
        {
            string s = base.DefaultToString();
            if (s != string.Empty)
                s = "{" + s + "},";
            s += login_id.ToString("x") + ",";
            // The record array's text comes before the four hex totals, so DefaultParse must
            // consume it fully before ParseInt reads nCurrentPoints.
            s += ArrayToString(allInAppPurchaseDBData) + ",";
            s += nCurrentPoints.ToString("x") + ",";
            s += nCurrentFreePoints.ToString("x") + ",";
            s += nTotalAddPoints.ToString("x") + ",";
            s += nTotalAddFreePoints.ToString("x") + ",";
            return s;
        }

        public override Boolean DefaultParse(ref string p)
        {
            if (p == string.Empty) return true;
            if (p[0] == '{')
            {
                p = p.Substring(1);
                if (base.DefaultParse(ref p) == false)
                {
                    return false;
                }
                int i = p.IndexOf("},");
                if (i >= 0)
                    p = p.Substring(i + 2);
            }
            if (ParseLong(ref p, ref login_id) == false)
                return false;
            // Parses the array of purchase records. If any record fails, the method returns false
            // before reading the totals.
            if (ParseArray<DB_INAPPPURCHASE_DATA>(ref p, out allInAppPurchaseDBData) == false)
                return false;
            if (ParseInt(ref p, ref nCurrentPoints) == false)
                return false;
            if (ParseInt(ref p, ref nCurrentFreePoints) == false)
                return false;
            if (ParseInt(ref p, ref nTotalAddPoints) == false)
                return false;
            if (ParseInt(ref p, ref nTotalAddFreePoints) == false)
                return false;
            return true;
        }
    }
}
