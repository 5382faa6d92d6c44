/*
 * Reads game data XML into lists of attribute rows and hands each list to a typed table's Load,
 * then checks text against the loaded filter and reserved-word tables. LoadData turns each element
 * into a Hashtable of attribute name to value, applying DEFINE value substitutions, ALIAS renames
 * and __name__ bit flags declared earlier in the same file. LoadDataFromXmlUnity and
 * LoadDataFromXML run nearly the same fixed sequence of table loads, one through a reader callback
 * and one from files, and set m_bLoadXmlEnd at the end. m_Table is the static row the typed
 * tables' readers consult during Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;


namespace TELRELIN.GameData
{
    public class _GAMEDATA_
    {
        /// <summary>
        /// Opens a reader for a directory and a table name; LoadDataFromXmlUnity passes it one
        /// fixed name per table.
        /// </summary>
        public delegate XmlTextReader XmlReaderFunc(string pPath, string pName);

        /// <summary>
        /// For a flag attribute declared by __name__, records the column its bit is added to and
        /// the bit value.
        /// </summary>
        private class FlagData
        {
            public string FlagName;
            public uint nFlag;
        }

        /// <summary>
        /// GetLong and GetULong compare raw values with these INT constants and substitute the
        /// matching LONG ones.
        /// </summary>
        public const Int32 INT_POS_UNLIMITED = 0xffffff;
        public const Int32 INT_NEG_UNLIMITED = -0x1000000;
        public const Single FLOAT_POS_UNLIMITED = 16777215f;
        public const Single FLOAT_NEG_UNLIMITED = -16777216f;
        public const Int64 LONG_POS_UNLIMITED = 72057594037927935L;
        public const Int64 LONG_NEG_UNLIMITED = -72057594037927934L;
        public const Int32 RACE_NUM = 10;
        public const Int32 ELEMENT_NUM = 8;

        /// <summary>
        /// The row the Get helpers read during Load; one static field serves every table type, so
        /// loads must not run concurrently.
        /// </summary>
        protected static System.Collections.Hashtable m_Table;
        public static Byte[] GUILD_MEMBER_NUM = new Byte[] { 15, 15, 20, 25, 30, 35, 40, 45, 50, 55 };



        public static XmlTextReader LoadResourcesData(String filename)
        {
            XmlTextReader r = new XmlTextReader(filename + ".xml");
            return r;
        }

        /// <summary>
        /// Set only at the end of a load sequence, so an exception midway does not set it.
        /// </summary>
        public static Boolean m_bLoadXmlEnd = false;

        /// <summary>
        /// Returns one Hashtable per element in document order, skipping elements that produce no
        /// columns, and disposes the reader when done.
        /// </summary>
        public static System.Collections.Generic.List<Hashtable> LoadData(XmlTextReader reader) {
            List<Hashtable> list = new List<Hashtable>();

                using (reader)
                {
                    // Stops the reader from fetching external resources such as DTDs referenced by
                    // the file.
                    reader.XmlResolver = null;

                    // DEFINE gives value substitutions: after <DEFINE A="5"/>, any later attribute
                    // whose value is A is stored as 5.
                    Hashtable DefKey = new Hashtable();

                    // Keyed by attribute value: <ALIAS x="y"/> makes later element or attribute
                    // names y read as x.
                    Hashtable AliasKey = new Hashtable();

                    // Maps a flag attribute name, declared via __name__, to the column and bit it
                    // sets.
                    Hashtable InstanceFlag = new Hashtable();

                    while (reader.Read())
                    {
                        // A fresh row on every Read; only element nodes can fill it.
                        Hashtable table = new Hashtable();

                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element: // The node is an element.
                                    if (reader.Name == "DEFINE")
                                    {
                                        // Hashtable.Add throws ArgumentException when a later
                                        // DEFINE repeats a name; in the ALIAS branch the same
                                        // happens when a value repeats.
                                        while (reader.MoveToNextAttribute()) { DefKey.Add(reader.LocalName, reader.Value); }
                                    }
                                    else if (reader.Name == "ALIAS")
                                    {

                                        while (reader.MoveToNextAttribute()) { AliasKey.Add(reader.Value, reader.LocalName); }

                                    }
                                    else
                                    {

                                        Hashtable flag = new Hashtable();

                                        String key = reader.Name;


                                        if (AliasKey[key] != null)
                                        {
                                            key = (string)AliasKey[key];
                                        }


                                        while (reader.MoveToNextAttribute())
                                        {
                                            String attribute = reader.LocalName;
                                            String valueStr = reader.Value;
                    
                                            if (attribute == "__name__")
                                            {

                                                // The attribute after __name__ carries the bit in
                                                // hexadecimal; the pair registers the __name__ value
                                                // as a flag attribute whose bit goes to a column
                                                // named after this element's aliased name. The break
                                                // means no later attributes of the element are read.
                                                if (reader.MoveToNextAttribute())
                                                {
                                                    FlagData d = new FlagData();
                                                    d.FlagName = key;
                                                    d.nFlag = Convert.ToUInt32(reader.Value, 16);
                                                    InstanceFlag.Add(valueStr, d);
                                                }
                                                break;
                                            }

                                            // Value substitution happens before the attribute name
                                            // is renamed through ALIAS.
                                            if (DefKey[valueStr] != null)
                                                valueStr = (string)DefKey[valueStr];

                                            if (AliasKey[attribute] != null)
                                                attribute = (string)AliasKey[attribute];

                                            // A registered flag attribute with the exact value "1"
                                            // adds its bit to that flag's column instead of
                                            // becoming a column; any other value is stored as an
                                            // ordinary column.
                                            if (InstanceFlag[attribute] != null && valueStr == "1")
                                            {
                                                if (flag[((FlagData)InstanceFlag[attribute]).FlagName] == null)
                                                {
                                                    flag.Add(((FlagData)InstanceFlag[attribute]).FlagName, ((FlagData)InstanceFlag[attribute]).nFlag);
                                                }
                                                else
                                                {
                                                    // Bits are summed, so flags with bits 0x1 and 0x4
                                                    // give 5, and the same bit seen twice is added
                                                    // twice.
                                                    flag[((FlagData)InstanceFlag[attribute]).FlagName] = (uint)flag[((FlagData)InstanceFlag[attribute]).FlagName] + ((FlagData)InstanceFlag[attribute]).nFlag;
                                                }

                                            }
                                            else
                                            {

                                                table.Add(attribute, valueStr);
                                            }
                                        }
                                        // Flag columns are attached only when the element has some
                                        // ordinary column, so an element with only flag attributes
                                        // adds no row; a flag column named like an existing
                                        // attribute makes Add throw.
                                        if (table.Count > 0)
                                        {
                                            foreach (object oValue in flag.Keys) { table.Add(oValue, flag[oValue]); }
                                        }
                                    }
                                break;


                        }
                        if (table.Count > 0)
                        {
                            list.Add(table);
                        }
                    }
                }

            return list;
        }

        /// <summary>
        /// Loads the connection table from its own path, then each game table from settingXmlPath
        /// in a fixed order, parsing each file fully before the matching Load.
        /// </summary>
        public static void LoadDataFromXmlUnity(XmlReaderFunc func, String settingXmlPath, String connectionXmlPath)
        {
            _GAMEDATA_<_CONNECTION_>.Load(LoadData(func(connectionXmlPath, "connection")));
            _GAMEDATA_<_HERODATA_>.Load(LoadData(func(settingXmlPath, "hero")));
            _GAMEDATA_<_GODHOUSE_>.Load(LoadData(func(settingXmlPath, "godhouse")));
            _GAMEDATA_<_SKILL_>.Load(LoadData(func(settingXmlPath, "skill")));
            _OOMSTAGEDATA_.Load(LoadData(func(settingXmlPath, "stage")));
            _STAGEAIDATA_.Load(LoadData(func(settingXmlPath, "stageai")));
            _GAMEDATA_<_GROUPS_>.Load(LoadData(func(settingXmlPath, "groups")));
            _VIP_.Load(LoadData(func(settingXmlPath, "vip")));
            _GAMEDATA_<_GODPOWER_>.Load(LoadData(func(settingXmlPath, "godpower")));
            _GAMEDATA_<_RUNE_>.Load(LoadData(func(settingXmlPath, "rune")));
            _GAMEDATA_<_FINDITEM_>.Load(LoadData(func(settingXmlPath, "finditem")));
            _GAMEDATA_<_RECRUIT_>.Load(LoadData(func(settingXmlPath, "recruit")));
            _GAMEDATA_<_ITEMOOM_>.Load(LoadData(func(settingXmlPath, "item")));
            _GAMEDATA_<_MOLD_>.Load(LoadData(func(settingXmlPath, "mold")));
            _GAMEDATA_<_EXPDATA_>.Load(LoadData(func(settingXmlPath, "exp")));
            _SHOP_.Load(LoadData(func(settingXmlPath, "shop")));
            _GAMEDATA_<_RANDOMNAME_>.Load(LoadData(func(settingXmlPath, "randomname")));
            _GAMEDATA_<_QUEST_>.Load(LoadData(func(settingXmlPath, "quest")));
            _GAMEDATA_<_STAGEBTN_>.Load(LoadData(func(settingXmlPath, "stagebtn")));
            _GAMEDATA_<_OPENBOX_>.Load(LoadData(func(settingXmlPath, "openbox")));
            _GAMEDATA_<_ADVANTURE_>.Load(LoadData(func(settingXmlPath, "advanture")));
            _GAMEDATA_<_TALKGROUP_>.Load(LoadData(func(settingXmlPath, "talk")));
            _GAMEDATA_<_PANDORA_>.Load(LoadData(func(settingXmlPath, "pandora")));
            _GAMEDATA_<_STRINGDATA_>.Load(LoadData(func(settingXmlPath, "string")));
            _GAMEDATA_<_DAILYGIFT_>.Load(LoadData(func(settingXmlPath, "dailygift")));
            _GAMEDATA_<_LOGINGIFT_>.Load(LoadData(func(settingXmlPath, "logingift")));
            _GAMEDATA_<_BLACKMARKET_>.Load(LoadData(func(settingXmlPath, "blackmarket")));
            _GAMEDATA_<_SKILLPICDATA_>.Load(LoadData(func(settingXmlPath, "skillpic")));
            _TUTORIALDATA_.Load(LoadData(func(settingXmlPath, "tutorial")));
            _GAMEDATA_<_PVPDATA_>.Load(LoadData(func(settingXmlPath, "pvpdata")));
            _GAMEDATA_<_RESERVEDDATA_>.Load(LoadData(func(settingXmlPath, "reserved")));
            _GAMEDATA_<_FILTERDATA_>.Load(LoadData(func(settingXmlPath, "filter")));
            m_bLoadXmlEnd = true;
        } 

        /// <summary>
        /// Reads files named setting plus the table name plus ".xml", so a directory in setting
        /// must end with a separator. Only DATABASE and LOGIN server types load anything, and the
        /// connection table is not loaded here.
        /// </summary>
        public static void LoadDataFromXML(Byte cSvrType, String setting)
        {
            if (cSvrType == (Byte)_ENUM_SERVER_TYPE_.DATABASE || cSvrType == (Byte)_ENUM_SERVER_TYPE_.LOGIN)
            {
                _GAMEDATA_<_HERODATA_>.Load(LoadData(LoadResourcesData(setting + "hero")));
				_GAMEDATA_<_GODHOUSE_>.Load(LoadData(LoadResourcesData(setting + "godhouse")));
                _GAMEDATA_<_SKILL_>.Load(LoadData(LoadResourcesData(setting + "skill")));
                _OOMSTAGEDATA_.Load(LoadData(LoadResourcesData(setting + "stage")));
                _STAGEAIDATA_.Load(LoadData(LoadResourcesData(setting + "stageai")));
                _GAMEDATA_<_GROUPS_>.Load(LoadData(LoadResourcesData(setting + "groups")));
                _VIP_.Load(LoadData(LoadResourcesData(setting + "vip")));
                _GAMEDATA_<_GODPOWER_>.Load(LoadData(LoadResourcesData(setting + "godpower")));
                _GAMEDATA_<_RUNE_>.Load(LoadData(LoadResourcesData(setting + "rune")));
                _GAMEDATA_<_FINDITEM_>.Load(LoadData(LoadResourcesData(setting + "finditem")));
                _GAMEDATA_<_RECRUIT_>.Load(LoadData(LoadResourcesData(setting + "recruit")));
                _GAMEDATA_<_ITEMOOM_>.Load(LoadData(LoadResourcesData(setting + "item")));
                _GAMEDATA_<_MOLD_>.Load(LoadData(LoadResourcesData(setting + "mold")));
                _GAMEDATA_<_EXPDATA_>.Load(LoadData(LoadResourcesData(setting + "exp")));
                _SHOP_.Load(LoadData(LoadResourcesData(setting + "shop")));
                _GAMEDATA_<_RANDOMNAME_>.Load(LoadData(LoadResourcesData(setting + "randomname")));
                _GAMEDATA_<_QUEST_>.Load(LoadData(LoadResourcesData(setting + "quest")));
                _GAMEDATA_<_STAGEBTN_>.Load(LoadData(LoadResourcesData(setting + "stagebtn")));
                _GAMEDATA_<_OPENBOX_>.Load(LoadData(LoadResourcesData(setting + "openbox")));
                _GAMEDATA_<_ADVANTURE_>.Load(LoadData(LoadResourcesData(setting + "advanture")));
                _GAMEDATA_<_TALKGROUP_>.Load(LoadData(LoadResourcesData(setting + "talk")));
                _GAMEDATA_<_PANDORA_>.Load(LoadData(LoadResourcesData(setting + "pandora")));
                _GAMEDATA_<_STRINGDATA_>.Load(LoadData(LoadResourcesData(setting + "string")));
                _GAMEDATA_<_DAILYGIFT_>.Load(LoadData(LoadResourcesData(setting + "dailygift")));
                _GAMEDATA_<_LOGINGIFT_>.Load(LoadData(LoadResourcesData(setting + "logingift")));
                _GAMEDATA_<_BLACKMARKET_>.Load(LoadData(LoadResourcesData(setting + "blackmarket")));
                _GAMEDATA_<_SKILLPICDATA_>.Load(LoadData(LoadResourcesData(setting + "skillpic")));
                _TUTORIALDATA_.Load(LoadData(LoadResourcesData(setting + "tutorial")));
                _GAMEDATA_<_PVPDATA_>.Load(LoadData(LoadResourcesData(setting + "pvpdata")));
                _GAMEDATA_<_RESERVEDDATA_>.Load(LoadData(LoadResourcesData(setting + "reserved")));
                _GAMEDATA_<_FILTERDATA_>.Load(LoadData(LoadResourcesData(setting + "filter")));

                m_bLoadXmlEnd = true;
            }
        }

        /// <summary>
        /// Returns true for an empty string or when any character is in the listed set, space
        /// included; otherwise false, so "ab_c" gives false because underscore is not listed.
        /// </summary>
        public static bool IsSpecialWord(String pText)
        {
            if (pText.Length > 0)
            {
                String ten = "~`!@#$%^&*()=+|?/,;'\"\\{} ";

                for (int i = 0; i < pText.Length; ++i)
                {
                    for (int j = 0; j < ten.Length; ++j)
                    {
                        if (pText[i] == ten[j])
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Scans reserved entries with ids 1, 2, 3 and so on, stopping at the first missing id, so
        /// entries after a gap are never checked. The match is an ordinal, case-sensitive substring
        /// test.
        /// </summary>
        public static bool IsReservedWord(String pText)
        {
            String pTemp = null;

            for (UInt32 i = 1; ; ++i)
            {
                if (_GAMEDATA_<UInt32, _RESERVEDDATA_>.GetData(i) == null)
                    break;

                pTemp = _GAMEDATA_<UInt32, _RESERVEDDATA_>.GetData(i).pString;

                if (pText.Contains(pTemp))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsReservedWord, over the filter table from id 1.
        /// </summary>
        public static bool IsFilterWord(String pText)
        {
            String pTemp = null;

            for (UInt32 i = 1; ; ++i)
            {
                if (_GAMEDATA_<UInt32, _FILTERDATA_>.GetData(i) == null)
                    break;

                pTemp = _GAMEDATA_<UInt32, _FILTERDATA_>.GetData(i).pString;

                if (pText.Contains(pTemp))
                    return true;
            }

            return false;

        }

        /// <summary>
        /// Replaces filter words from id 11 upward; ids 1 to 10 supply the replacement, picked by
        /// the matched word's length, and words longer than RACE_NUM (10) use id 10. A 3-character
        /// match is replaced by entry 3's string, every occurrence at once. The scan ends at the
        /// first missing id.
        /// </summary>
        public static String ReplaceFilterWord(String pText)
        {
            String pTemp = null;

            for (UInt32 i = 11; ; ++i)
            {
                if (_GAMEDATA_<UInt32, _FILTERDATA_>.GetData(i) == null)
                    break;

                pTemp = _GAMEDATA_<UInt32, _FILTERDATA_>.GetData(i).pString;

                if (pText.Contains(pTemp))
                {
                    String pFind = null;
                    if (pTemp.Length >= 1 && pTemp.Length <= RACE_NUM)
                        pFind = _GAMEDATA_<UInt32, _FILTERDATA_>.GetData((UInt32)pTemp.Length).pString;
                    else
                        pFind = _GAMEDATA_<UInt32, _FILTERDATA_>.GetData(RACE_NUM).pString;

                    pText = String.Copy(pText.Replace(pTemp, pFind));
                }
            }

            return pText;
        }

        /// <summary>
        /// Counts bytes in Encoding.Default, whose code page depends on the runtime and system, not
        /// characters, so a two-byte character counts twice; true only when the byte count exceeds
        /// nNum.
        /// </summary>
        public static bool IsStringLengthOver(String pText, Int32 nNum)
        {
            Byte[] buf = System.Text.Encoding.Default.GetBytes(pText);
            UInt32 wordCount = (UInt32)buf.Length;

            if (wordCount > nNum)
                return true;

            return false;
        }

    }

}
