// Stand-in of the game's account and map servers, not the real server: it listens on 127.0.0.1,
// speaks the library's endpoint handshake and message classes, keeps one player in memory seeded
// from player.json, answers the log-in and the data requests from that player (player.json's
// "Replies": request name -> reply messages and their fields; "now" there is the time of the
// request), and answers any other C2M_X with M2C_X, fields copied by name from the request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRELIN;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace GameServerStandIn
{
    public class GameServer
    {
        static readonly Dictionary<string, Type> m_Types = typeof(ProtocolBase).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(ProtocolBase)) && t.GetConstructor(Type.EmptyTypes) != null)
            .ToDictionary(t => t.Name);
        static readonly Dictionary<ProtocolID, Type> m_ByID = m_Types.Values
            .GroupBy(t => ((ProtocolBase)Activator.CreateInstance(t)).ID).ToDictionary(g => g.Key, g => g.First());

        readonly Listener m_AccountListener = new Listener();
        readonly Listener m_MapListener = new Listener();
        readonly JObject m_Player;
        readonly XmlDocument m_PvpShop = new XmlDocument();
        string m_MapIP;
        ushort m_MapPort;

        public GameServer(string playerFile)
        {
            m_Player = JObject.Parse(File.ReadAllText(playerFile));
        }

        /// <summary>
        /// Listens where the shipped connection.xml points the client: row 1 is the account server, row 101 the map server.
        /// </summary>
        public static GameServer StartFromConnection(string connectionFile, string playerFile)
        {
            XmlDocument connection = new XmlDocument();
            connection.Load(connectionFile);
            XmlElement account = (XmlElement)connection.SelectSingleNode("//*[@id='1']");
            XmlElement map = (XmlElement)connection.SelectSingleNode("//*[@id='101']");
            GameServer server = new GameServer(playerFile);
            server.m_PvpShop.Load(Path.Combine(Path.GetDirectoryName(connectionFile), "..", "setting", "pvpdata.xml"));
            server.Start(account.GetAttribute("ip"), ushort.Parse(account.GetAttribute("port")), ushort.Parse(map.GetAttribute("port")));
            Console.WriteLine("game-server stand-in listening on " + account.GetAttribute("ip") + ":" + account.GetAttribute("port") + " and :" + map.GetAttribute("port"));
            return server;
        }

        public void Start(string ip, ushort accountPort, ushort mapPort)
        {
            m_MapIP = ip;
            m_MapPort = mapPort;
            Listen(m_AccountListener, ip, accountPort);
            Listen(m_MapListener, ip, mapPort);
        }

        void Listen(Listener listener, string ip, ushort port)
        {
            listener.Accepted += (s, e) => e.Endpoint.BinaryReceived += (s2, r) => Receive(r.remoteEndPoint, r.binary);
            if (listener.StartListen(ip, port) != NetworkError.Success)
            {
                throw new InvalidOperationException("cannot listen on " + ip + ":" + port);
            }
        }

        /// <summary>
        /// Reads what the clients sent and answers it; call it in a loop.
        /// </summary>
        public void Think()
        {
            m_AccountListener.Think();
            m_MapListener.Think();
        }

        public void Stop()
        {
            m_AccountListener.Close();
            m_MapListener.Close();
        }

        void Receive(TcpEndPoint from, byte[] binary)
        {
            Type type;
            if (!m_ByID.TryGetValue(ProtocolBase.UnpackProtocolID(binary), out type))
            {
                return;
            }
            ProtocolBase request = (ProtocolBase)Activator.CreateInstance(type);
            request.Unpack(binary);
            Console.WriteLine("<- " + type.Name);
            switch (type.Name)
            {
                case "C2A_Login":
                case "C2A_LoginByInviteID":
                    Login(from, request);
                    break;
                case "C2M_MapLogin":
                    MapLogin(from, (C2M_MapLogin)request);
                    break;
                case "C2M_CreateRole":
                    string pName = ((C2M_CreateRole)request).pName;
                    m_Player["SelfData"]["pName"] = pName;
                    Send(from, new M2C_CreateRoleSuccess { result = 1, pName = pName });
                    break;
                case "C2M_ModifyFlag":
                    // The player keeps the flags, so the next log-in and the next battle see them.
                    C2M_ModifyFlag modify = (C2M_ModifyFlag)request;
                    m_Player["SelfData"]["uFlag"] = ((uint)m_Player["SelfData"]["uFlag"] | modify.add) & ~modify.del;
                    Send(from, new M2C_ModifyFlag { uFlag = (uint)m_Player["SelfData"]["uFlag"] });
                    break;
                default:
                    Answer(from, request);
                    break;
            }
        }

        /// <summary>
        /// A first log-in (no account yet) is given the player's account; another player's account is refused
        /// unless the log-in names the player's invite ID (the load-account area).
        /// </summary>
        void Login(TcpEndPoint from, ProtocolBase request)
        {
            string account = (string)request.GetType().GetField("pAccount").GetValue(request);
            string known = (string)m_Player["Account"];
            C2A_LoginByInviteID byInvite = request as C2A_LoginByInviteID;
            if (byInvite != null && byInvite.pInviteID == (string)m_Player["SelfData"]["pInviteID"]) account = known;
            if (account != string.Empty && account != known)
            {
                Send(from, new A2C_Login { uAct = 0 });
                return;
            }
            if (known == string.Empty)
            {
                known = Guid.NewGuid().ToString("N");
                m_Player["Account"] = known;
            }
            Send(from, new A2C_EntryWorld { login_id = (long)m_Player["LoginID"], pIP = m_MapIP, wPort = m_MapPort, pAccount = known });
        }

        /// <summary>
        /// Until a role is created the player's name is the MD5 of its login id, which the client reads as "new player".
        /// </summary>
        void MapLogin(TcpEndPoint from, C2M_MapLogin request)
        {
            M2C_SelfData self = (M2C_SelfData)Build("M2C_SelfData", m_Player["SelfData"], null, null);
            self.login_id = (long)m_Player["LoginID"];
            if (self.pName == string.Empty)
            {
                self.pName = Utility.GetMD5Hash(self.login_id.ToString());
            }
            Send(from, new M2C_MapLogin { is_succeeded = request.login_id == self.login_id, SelfData = self });
        }

        void Answer(TcpEndPoint from, ProtocolBase request)
        {
            string name = request.GetType().Name;
            JObject replies = m_Player["Replies"][name] as JObject;
            if (replies != null)
            {
                foreach (JProperty reply in replies.Properties())
                {
                    // The player's own values (name, gold, ...) go into every field of the same name,
                    // then what the request carries, then the reply's own fields.
                    Send(from, Fill(Build(reply.Name, m_Player["SelfData"], request, Stamped(reply.Value)), request));
                }
            }
            else if (name.StartsWith("C2M_") && m_Types.ContainsKey("M2C_" + name.Substring(4)))
            {
                Send(from, Fill(Build("M2C_" + name.Substring(4), null, request, null), request));
            }
        }

        /// <summary>
        /// "now" in a reply's fields is the time of the request: DateTime ticks on the server's clock
        /// (this clock plus the player's lServerTime), as the client compares it.
        /// </summary>
        JToken Stamped(JToken fields)
        {
            JContainer stamped = (JContainer)fields.DeepClone();
            foreach (JValue now in stamped.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String && (string)v == "now").ToList())
            {
                now.Value = DateTime.Now.Ticks + (long)m_Player["SelfData"]["lServerTime"];
            }
            return stamped;
        }

        /// <summary>
        /// What a fixed reply can't hold: the shop item and the stage the request names, the item and
        /// price of the PvP-shop row picked (pvpdata.xml), the kind of stage fought.
        /// </summary>
        ProtocolBase Fill(ProtocolBase reply, ProtocolBase request)
        {
            FillNulls(reply);
            if (reply is M2C_BuyShopItem shopReply && request is C2M_BuyShopItem shopRequest)
            {
                shopReply.ShopData.uShopID = shopRequest.uShopID;
            }
            else if (reply is M2C_BuyStageBattleTimes timesReply && request is C2M_BuyStageBattleTimes timesRequest)
            {
                timesReply.StageData.uStageID = timesRequest.uStageID;
            }
            else if (reply is M2C_BuyPvpShopItem pvpReply && request is C2M_BuyPvpShopItem pvpRequest)
            {
                XmlElement row = (XmlElement)m_PvpShop.SelectSingleNode("//row[@id='" + pvpRequest.pvpShopGameDataId + "']");
                pvpReply.costPvpPoint = int.Parse(row.GetAttribute("pvp_reward"));
                pvpReply.buyItemDbData.uItemID = uint.Parse(row.GetAttribute("itemid"));
            }
            else if (reply is M2C_GetBattleResult battleResult)
            {
                // Stage ids by kind (stage.xml): 2xxx activity, 3xxx hero story. The result returns to
                // that kind's stage window (return type 2, 3), after any other stage to the normal one (1).
                uint kind = battleResult.uStageID / 1000;
                battleResult.cReturnType = (byte)(kind == 2 || kind == 3 ? kind : 1);
            }
            return reply;
        }

        static ProtocolBase Build(string name, JToken self, ProtocolBase request, JToken fields)
        {
            ProtocolBase reply = (ProtocolBase)Activator.CreateInstance(m_Types[name]);
            if (self != null)
            {
                JsonConvert.PopulateObject(self.ToString(), reply);
            }
            if (request != null)
            {
                foreach (FieldInfo to in Fields(reply.GetType()))
                {
                    FieldInfo from = request.GetType().GetField(to.Name);
                    if (from != null && from.FieldType == to.FieldType)
                    {
                        to.SetValue(reply, from.GetValue(request));
                    }
                }
            }
            if (fields != null)
            {
                JsonConvert.PopulateObject(fields.ToString(), reply);
            }
            return reply;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(ProtocolBase));
        }

        /// <summary>
        /// The packer can't write null: empty strings, arrays and records stand in for them.
        /// </summary>
        static void FillNulls(object message)
        {
            foreach (FieldInfo f in Fields(message.GetType()))
            {
                object v = f.GetValue(message);
                if (v == null)
                {
                    v = f.FieldType == typeof(string) ? string.Empty
                        : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
                        : Activator.CreateInstance(f.FieldType);
                    f.SetValue(message, v);
                }
                if (v is ProtocolBase)
                {
                    FillNulls(v);
                }
                else if (v is IEnumerable && !(v is string))
                {
                    foreach (object item in (IEnumerable)v)
                    {
                        if (item is ProtocolBase) FillNulls(item);
                    }
                }
            }
        }

        static void Send(TcpEndPoint to, ProtocolBase reply)
        {
            Console.WriteLine("-> " + reply.GetType().Name);
            FillNulls(reply);
            to.SendProtocol(reply);
        }
    }
}
