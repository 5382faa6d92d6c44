/*
 * Loads the shipped XML tables from the checkout once, then checks table lookups and the name
 * filters against them. Both tests read m_Loaded.Value first, so whichever runs first does the
 * load and the other waits on the Lazy.
 */
using System;
using System.IO;
using System.Xml;
using TELRELIN.GameData;
using Xunit;

public class GameDataTests
{
    // The tables are static and a second load throws, so every test shares this one load.
    static readonly Lazy<bool> m_Loaded = new Lazy<bool>(() =>
    {
        string res = Path.Combine(ClientRun.Root, "002_TELRELIN", "Resources");
        // As GameMainObject.FirstSetup: (folder, table name) -> reader over <folder>/<name>.xml.
        _GAMEDATA_.LoadDataFromXmlUnity((path, name) =>
        {
            // The whole file is read into a string; with XmlResolver null, the reader fetches no
            // external references.
            XmlTextReader r = new XmlTextReader(new StringReader(File.ReadAllText(Path.Combine(res, path, name + ".xml"))));
            r.XmlResolver = null;
            return r;
        }, "setting", "connection");
        return _GAMEDATA_.m_bLoadXmlEnd;
    });

    [Fact]
    public void ShippedTablesLoadAndLookUp()
    {
        Assert.True(m_Loaded.Value);
        Assert.Equal("Hero 1", _HERODATA_.GetData(11001).pName);
        // An id missing from the table gives null rather than throwing.
        Assert.Null(_HERODATA_.GetData(99));
        Assert.Equal(new uint[] { 1101, 1102, 1103 }, _OOMSTAGEDATA_.RangeData(1101, 1199).ConvertAll(s => s.id));
        Assert.Equal(47001, _CONNECTION_.GetData(1).wPort);
        Assert.Equal("Text 130", _STRINGDATA_.GetString(130));
        Assert.Equal(_TUTORIALDATA_.Type.kTalk, _TUTORIALDATA_.Range(9)[0].cType);
        Assert.Equal(17u, _SHOP_.GetDataByProductID("product17").id);
        Assert.Equal(3, _VIP_.GetVIP(600));
        Assert.Equal(2, _PANDORA_.FindAll(p => p.nTab == (int)_PANDORA_.MenuTab.Compose).Count);
    }

    [Fact]
    public void NameChecks()
    {
        Assert.True(m_Loaded.Value);
        // The empty string counts as special but is neither reserved nor filtered.
        Assert.True(_GAMEDATA_.IsSpecialWord(""));
        Assert.True(_GAMEDATA_.IsSpecialWord("a b"));
        Assert.False(_GAMEDATA_.IsSpecialWord("Ash"));
        Assert.False(_GAMEDATA_.IsReservedWord(""));
        Assert.True(_GAMEDATA_.IsReservedWord("superadmin"));
        Assert.False(_GAMEDATA_.IsReservedWord("Ash"));
        Assert.False(_GAMEDATA_.IsFilterWord(""));
        Assert.True(_GAMEDATA_.IsFilterWord("badge"));
        Assert.False(_GAMEDATA_.IsFilterWord("good"));
        Assert.Equal("", _GAMEDATA_.ReplaceFilterWord(""));
        // Each filtered word is masked at its own length with the spaces kept: bad becomes *** and
        // rotten becomes ******.
        Assert.Equal("a *** ****** day", _GAMEDATA_.ReplaceFilterWord("a bad rotten day"));
    }
}
