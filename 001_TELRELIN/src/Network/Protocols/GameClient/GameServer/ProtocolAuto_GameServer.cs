/*
 * Defines request and reply messages, named with C2M, M2C and M2A prefixes, that carry fixed
 * public fields in both a binary form and a comma-separated text form. Each constructor stamps its
 * ProtocolID. DefaultPack and DefaultUnpack wrap PackMembers and UnpackMembers, optionally writing
 * or reading that ID as a 32-bit value first. PackMembers and UnpackMembers always handle the base
 * class's part first and then the fields in one fixed order. DefaultToString and DefaultParse
 * produce and consume the text form in the same order. The inherited ID, Data and UnpackedIndex
 * are the only state these methods share beyond each message's own fields.
 */
using System;

namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    /// <summary>
    /// Request holding a 32-bit flag and a login id string; after any base fields the wire layout
    /// is uFlag followed by login_id.
    /// </summary>
    public class C2M_ChangeGoldByTutorial : ProtocolBase
    {
		/// <summary>
		/// Written as an unsigned 32-bit value and shown in hex in the text form, so a flag of 255
		/// appears as "ff".
		/// </summary>
		public uint uFlag;
		/// <summary>
		/// Written last, so its bytes follow the four bytes of uFlag when the base contributes
		/// nothing.
		/// </summary>
		public string login_id;
		
		
        /// <summary>
        /// Setting ID here lets DefaultPack write the right message ID without the caller setting
        /// it, and lets a receiver check what it unpacked against this value.
        /// </summary>
        public C2M_ChangeGoldByTutorial()
        {
            ID = ProtocolID.C2M_ChangeGoldByTutorial;
        }

        /// <summary>
        /// The packID flag must match the unpackID flag used on the other side. If one side writes
        /// the ID and the other does not read it, the reader takes the ID bytes as uFlag and every
        /// later field shifts.
        /// </summary>
        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            // With packID false only the member bytes are produced, which suits a caller that
            // tracks the message ID by other means.
            if( packID )
                packer.PackU32( ( uint )ID );
            // Member writing sits in its own overridable method so the same field layout can be
            // written into a packer the caller already owns.
            PackMembers(ref packer);
            // Data is replaced with a new buffer on every call, so an earlier Data is not appended
            // to.
            Data = packer.GetBuffer();
        }


        /// <summary>
        /// Base fields go first, then uFlag, then login_id; UnpackMembers reads in exactly this
        /// order, so any reordering or new field must be made in both methods together.
        /// </summary>
        public override void PackMembers( ref BinaryPacker packer )
        {
			// Calling the base first keeps inherited fields at the front of the byte stream, where
			// the base unpacking code expects them.
			base.PackMembers( ref packer );
			packer.Pack_uint32( uFlag );
			packer.Pack_string( login_id );
        }


        /// <summary>
        /// Reads from the start of UnpackData. The unpacker's Index after the last field is kept in
        /// UnpackedIndex so a caller can see how far the read went.
        /// </summary>
        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            // The cast to ProtocolID accepts any 32-bit value, so after unpacking ID holds
            // whatever the buffer said and not necessarily the value the constructor set.
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            // Runs after the optional ID read so that member parsing starts at the first member
            // byte in both cases.
            UnpackMembers(ref unpacker);
            // Taken after UnpackMembers so it includes the base fields and all of this class's
            // fields.
            UnpackedIndex = unpacker.Index;
        }


        /// <summary>
        /// Mirrors PackMembers: base part, then the 32-bit flag, then the string.
        /// </summary>
        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFlag = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
        }

        /// <summary>
        /// Builds the text form. With empty base text, uFlag 10 and login_id "abc" the result is
        /// "a,abc,". With base text "k" it becomes "{k},a,abc,".
        /// </summary>
        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            // Braces are added only when the base produced text, which is what lets DefaultParse
            // use a leading '{' to detect a base part.
            if( str != string.Empty)
                str = "{" + str + "},";

			// Hex without a prefix, so ParseUInt on the reading side must treat this token as hex
			// for a round trip.
			str += uFlag.ToString( "x" ) + ",";
			// Appended as is with a trailing comma, matching how ParseString consumes it in
			// DefaultParse.
			str += login_id + ",";
            
            return str;
        }



        /// <summary>
        /// Consumes text from the front of p and leaves p pointing past what it read. Empty input
        /// returns true and leaves every field unchanged.
        /// </summary>
        public override bool DefaultParse( ref string p )
        {
            // An empty string is treated as nothing to parse and not as an error.
            if( p == string.Empty )
                return true;

            // A leading '{' means base text is present. The brace is dropped, the base parses its
            // own fields, and then p is moved past the first "},".
            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                // If no "}," follows, p stays wherever base parsing left it and parsing of this
                // class's fields starts from there.
                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			// Fields are parsed in the order DefaultToString wrote them. A failure returns false
			// at once, and fields parsed before it keep their new values.
			if( !ParseUInt( ref p, ref uFlag ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply carrying one nested DB_HERO_DATA record, written after any base fields.
    /// </summary>
    public class M2C_UpdateHero : ProtocolBase
    {
		public DB_HERO_DATA HeroData;
		
		
        public M2C_UpdateHero()
        {
            ID = ProtocolID.M2C_UpdateHero;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// The record is packed with false as its second argument, and UnpackMembers reads it
			// back with the same false. Both sides must keep that argument in step.
			packer.PackProtocolBase( HeroData, false );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			// The generic call names the record type, so the reader constructs a DB_HERO_DATA from
			// the bytes instead of filling an existing instance.
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>( false );
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			// ToString is called on HeroData directly, so HeroData must be non-null here or a
			// NullReferenceException is thrown. Its text is wrapped in braces like the base part.
			str += "{" + HeroData.ToString() + "},";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			// HeroData is an out argument, so the call always assigns it, even when it returns
			// false.
			if( !ParseProtocol( ref p, out HeroData ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request whose only field is the login id string.
    /// </summary>
    public class C2M_GetQuestConditionData : ProtocolBase
    {
		public string login_id;
		
		
        public C2M_GetQuestConditionData()
        {
            ID = ProtocolID.C2M_GetQuestConditionData;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			// With login_id "abc" and no base text the result is "abc,".
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply carrying an array of 32-bit quest ids.
    /// </summary>
    public class M2C_GiveQuestData : ProtocolBase
    {
		public uint[] uQuest_id;
		
		
        public M2C_GiveQuestData()
        {
            ID = ProtocolID.M2C_GiveQuestData;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// The whole array is written in one call, and UnpackMembers reads it back as a uint
			// array, so the element type must stay uint on both sides.
			packer.PackArray( uQuest_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			// Replaces uQuest_id with a newly read array instead of filling the old one.
			uQuest_id = Unpacker.GetArray_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			// The array's text comes from ArrayToString and is followed by one comma, like a
			// scalar field.
			str += ArrayToString( uQuest_id ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			// ParseArray uses out, so uQuest_id is reassigned by this call whether or not parsing
			// succeeds.
			if( !ParseArray( ref p, out uQuest_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with a 32-bit quest id and a login id string. Its byte layout is the same as
    /// C2M_ChangeGoldByTutorial, C2M_FinishAchievement and C2M_BreakHero, so without the ID only
    /// the reader's choice of class tells them apart.
    /// </summary>
    public class C2M_FinishQuest : ProtocolBase
    {
		public uint uFinishQuestId;
		public string login_id;
		
		
        public C2M_FinishQuest()
        {
            ID = ProtocolID.C2M_FinishQuest;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// The id comes before login_id, and UnpackMembers and DefaultParse read them in that
			// order.
			packer.Pack_uint32( uFinishQuestId );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestId = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += uFinishQuestId.ToString( "x" ) + ",";
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseUInt( ref p, ref uFinishQuestId ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply holding only the 32-bit quest id, written in hex in the text form.
    /// </summary>
    public class M2C_FinishQuest : ProtocolBase
    {
		public uint uFinishQuestId;
		
		
        public M2C_FinishQuest()
        {
            ID = ProtocolID.M2C_FinishQuest;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.Pack_uint32( uFinishQuestId );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestId = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += uFinishQuestId.ToString( "x" ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseUInt( ref p, ref uFinishQuestId ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with an array of quest ids followed by the login id string.
    /// </summary>
    public class C2M_FinishQuestAll : ProtocolBase
    {
		public uint[] uFinishQuestIdList;
		public string login_id;
		
		
        public C2M_FinishQuestAll()
        {
            ID = ProtocolID.C2M_FinishQuestAll;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// The array is written before the string, so the reader has to consume the whole array
			// before it reaches login_id.
			packer.PackArray( uFinishQuestIdList );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestIdList = Unpacker.GetArray_uint32();
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += ArrayToString( uFinishQuestIdList ) + ",";
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseArray( ref p, out uFinishQuestIdList ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply holding only the array of quest ids.
    /// </summary>
    public class M2C_FinishQuestAll : ProtocolBase
    {
		public uint[] uFinishQuestIdList;
		
		
        public M2C_FinishQuestAll()
        {
            ID = ProtocolID.M2C_FinishQuestAll;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.PackArray( uFinishQuestIdList );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestIdList = Unpacker.GetArray_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += ArrayToString( uFinishQuestIdList ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseArray( ref p, out uFinishQuestIdList ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with a 32-bit id in the field uFinishQuestId and a login id string, laid out exactly
    /// like C2M_FinishQuest.
    /// </summary>
    public class C2M_FinishAchievement : ProtocolBase
    {
		public uint uFinishQuestId;
		public string login_id;
		
		
        public C2M_FinishAchievement()
        {
            ID = ProtocolID.C2M_FinishAchievement;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.Pack_uint32( uFinishQuestId );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestId = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += uFinishQuestId.ToString( "x" ) + ",";
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseUInt( ref p, ref uFinishQuestId ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply holding only the 32-bit id field, with the same bytes as M2C_FinishQuest.
    /// </summary>
    public class M2C_FinishAchievement : ProtocolBase
    {
		public uint uFinishQuestId;
		
		
        public M2C_FinishAchievement()
        {
            ID = ProtocolID.M2C_FinishAchievement;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.Pack_uint32( uFinishQuestId );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishQuestId = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += uFinishQuestId.ToString( "x" ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseUInt( ref p, ref uFinishQuestId ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with an array of achievement ids followed by the login id string, laid out the same
    /// way as C2M_FinishQuestAll.
    /// </summary>
    public class C2M_FinishAchievementAll : ProtocolBase
    {
		public uint[] uFinishAchievementIdList;
		public string login_id;
		
		
        public C2M_FinishAchievementAll()
        {
            ID = ProtocolID.C2M_FinishAchievementAll;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.PackArray( uFinishAchievementIdList );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishAchievementIdList = Unpacker.GetArray_uint32();
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += ArrayToString( uFinishAchievementIdList ) + ",";
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseArray( ref p, out uFinishAchievementIdList ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply holding only the array of achievement ids.
    /// </summary>
    public class M2C_FinishAchievementAll : ProtocolBase
    {
		public uint[] uFinishAchievementIdList;
		
		
        public M2C_FinishAchievementAll()
        {
            ID = ProtocolID.M2C_FinishAchievementAll;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.PackArray( uFinishAchievementIdList );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uFinishAchievementIdList = Unpacker.GetArray_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			str += ArrayToString( uFinishAchievementIdList ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseArray( ref p, out uFinishAchievementIdList ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Message where login_id is a signed 64-bit number rather than a string, and it comes before
    /// the achievement id, unlike the C2M requests.
    /// </summary>
    public class M2A_FinishAchievement : ProtocolBase
    {
		public long login_id;
		public uint uFinishAchievementID;
		
		
        public M2A_FinishAchievement()
        {
            ID = ProtocolID.M2A_FinishAchievement;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// Packed as an int64, so the field takes eight bytes and the achievement id starts
			// after them.
			packer.Pack_int64( login_id );
			packer.Pack_uint32( uFinishAchievementID );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			login_id = Unpacker.Get_int64();
			uFinishAchievementID = Unpacker.Get_uint32();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			// long.ToString("x") writes negative values in two's complement, so -1 becomes
			// "ffffffffffffffff". ParseLong must read that form for a round trip.
			str += login_id.ToString( "x" ) + ",";
			str += uFinishAchievementID.ToString( "x" ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			// The login id is parsed first, in the same order DefaultToString wrote it.
			if( !ParseLong( ref p, ref login_id ) ) return false;
			if( !ParseUInt( ref p, ref uFinishAchievementID ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with a 32-bit id, the login id string and a one-byte type; the wire order is uID,
    /// login_id, cType.
    /// </summary>
    public class C2M_SoulCompose : ProtocolBase
    {
		/// <summary>
		/// NORMAL and SPECIAL are the named values for cType. The pack and unpack code writes
		/// whatever byte cType holds without checking it against them.
		/// </summary>
		public const byte NORMAL = 1;
		public const byte SPECIAL = 2;
        public uint uID;
		public string login_id;
		/// <summary>
		/// One byte on the wire, so only values 0 to 255 fit, NORMAL and SPECIAL among them.
		/// </summary>
		public byte cType;
		
        public C2M_SoulCompose()
        {
            ID = ProtocolID.C2M_SoulCompose;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.Pack_uint32( uID );
			packer.Pack_string( login_id );
			// The type byte is written last, after the variable-length string, so the reader finds
			// it only after reading login_id in full.
			packer.Pack_byte( cType );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
			cType = Unpacker.Get_byte();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

            str += uID.ToString( "x" ) + ",";
			str += login_id + ",";
			// With uID 26, login_id "abc" and cType SPECIAL the text is "1a,abc,2,".
			str += cType.ToString( "x" ) + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

            if( !ParseUInt( ref p, ref uID ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
			if( !ParseByte( ref p, ref cType ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Reply carrying three nested records in a fixed order: a DB_HERO_DATA, then two DB_ITEM_DATA.
    /// </summary>
    public class M2C_SoulCompose : ProtocolBase
    {
		public DB_HERO_DATA HeroData;
		public DB_ITEM_DATA ItemData;
		public DB_ITEM_DATA SpItemData;
		
        public M2C_SoulCompose()
        {
            ID = ProtocolID.M2C_SoulCompose;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			packer.PackProtocolBase( HeroData, false );
			// ItemData and SpItemData share a type, so only their position tells them apart.
			// Swapping these two lines here without swapping them in UnpackMembers would exchange
			// their contents on the receiving side.
			packer.PackProtocolBase( ItemData, false );
			packer.PackProtocolBase( SpItemData, false );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			HeroData = Unpacker.GetProtocolBase<DB_HERO_DATA>( false );
			ItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>( false );
			SpItemData = Unpacker.GetProtocolBase<DB_ITEM_DATA>( false );
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

			// All three records have ToString called on them directly, so each must be non-null
			// before DefaultToString runs.
			str += "{" + HeroData.ToString() + "},";
			str += "{" + ItemData.ToString() + "},";
			str += "{" + SpItemData.ToString() + "},";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

			if( !ParseProtocol( ref p, out HeroData ) ) return false;
			if( !ParseProtocol( ref p, out ItemData ) ) return false;
			if( !ParseProtocol( ref p, out SpItemData ) ) return false;
            return true;
        }
    }

    /// <summary>
    /// Request with a 32-bit id and the login id string, in that order on the wire and in text.
    /// </summary>
    public class C2M_BreakHero : ProtocolBase
    {
        public uint uID;
		public string login_id;
		
        public C2M_BreakHero()
        {
            ID = ProtocolID.C2M_BreakHero;
        }

        public override void DefaultPack( bool packID )
        {
            BinaryPacker packer = new BinaryPacker();
            if( packID )
                packer.PackU32( ( uint )ID );
            PackMembers(ref packer);
            Data = packer.GetBuffer();
        }


        public override void PackMembers( ref BinaryPacker packer )
        {
			base.PackMembers( ref packer );
			// uID is written before login_id. UnpackMembers and DefaultParse read in the same
			// order, so changing one means changing all three.
			packer.Pack_uint32( uID );
			packer.Pack_string( login_id );
        }


        public override void DefaultUnpack( Byte[] UnpackData, bool unpackID )
        {
            BinaryUnpacker unpacker = new BinaryUnpacker( UnpackData );
            if( unpackID )
                ID = ( ProtocolID )unpacker.GetU32();
            UnpackMembers(ref unpacker);
            UnpackedIndex = unpacker.Index;
        }


        public override void UnpackMembers( ref BinaryUnpacker Unpacker )
        {
			base.UnpackMembers( ref Unpacker );
			uID = Unpacker.Get_uint32();
			login_id = Unpacker.Get_string();
        }

        public override string DefaultToString()
        {
            string str = base.DefaultToString();
            if( str != string.Empty)
                str = "{" + str + "},";

            str += uID.ToString( "x" ) + ",";
			str += login_id + ",";
            
            return str;
        }



        public override bool DefaultParse( ref string p )
        {
            if( p == string.Empty )
                return true;

            if( p[ 0 ] == '{' )
            {
                p = p.Substring( 1 );
                if( !base.DefaultParse( ref p ) )
                    return false;

                int index = p.IndexOf( "}," );
                if( index >= 0 )
                    p = p.Substring( index + 2 );
            }

            if( !ParseUInt( ref p, ref uID ) ) return false;
			if( !ParseString( ref p, ref login_id ) ) return false;
            return true;
        }
    }

} // end of namespace TELRELIN.Network.Protocols.GameClient.GameServer
