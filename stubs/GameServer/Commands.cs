// Stand-in for the game server's command handlers: one table entry per command name (the form field
// `method`), each building the reply payload the client's decoder reads (HttpSystemDecoder) from the
// request and GameState. A reply is the JSON text [name, payload]; errors are ["error", code].
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace GameServerStandIn
{
    public class ServerError : Exception { public int Code; public ServerError(int c) : base("error " + c) { Code = c; } }

    public class Ctx
    {
        public Received R; public Role Role; public JsonData V;
        public string S(string k, string def = "")
        {
            return V != null && V.IsObject && V.Keys.Contains(k) && V[k] != null ? V[k].ToString().Trim() : def;
        }
        public int I(string k, int def = 0) { int n; return int.TryParse(S(k), out n) ? n : def; }
        public Role Me { get { if (Role == null) throw new ServerError(1001); return Role; } }
    }

    public class Commands
    {
        readonly GameServer sv;
        GameState St { get { return sv.State; } }
        readonly Dictionary<string, Func<Ctx, object>> table;
        /// <summary>Reply names that differ from the request's method.</summary>
        static readonly Dictionary<string, string> ReplyName = new Dictionary<string, string> { { "areaget", "areaGet" }, { "bindRegister", "bind" } };
        const string Null = "null";
        const int EquipRefreshCost = 10, DnaChargeGold = 50, DnaFillDiamond = 5;

        public static Dictionary<string, object> O(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
            return d;
        }
        public static List<object> A(params object[] items) { return items.ToList(); }
        static List<object> L<T>(IEnumerable<T> items) { return items.Cast<object>().ToList(); }

        public string Answer(Received r)
        {
            var c = new Ctx { R = r, V = r.Json };
            string uc;
            r.Form.TryGetValue("ucode", out uc);
            c.Role = St.RoleByUcode(uc ?? "") ?? St.RoleByUcode(c.S("ucode"));
            string tok;
            if (c.Role == null && r.Form.TryGetValue("token", out tok)) c.Role = St.RoleByToken(tok);
            string name = r.Method;
            string reply;
            r.Name = ReplyName.TryGetValue(name, out reply) ? reply : name;
            object payload;
            try
            {
                Func<Ctx, object> f;
                lock (St) payload = table.TryGetValue(name, out f) ? f(c) : Null;
            }
            catch (ServerError e) { r.Name = "error"; payload = e.Code; }
            return JsonMapper.ToJson(A(r.Name, payload));
        }

        // ---- config-table look-ups (data/config/*.xml) ----
        Dictionary<string, string> Row(string table, object code)
        {
            string k = "" + code;
            return sv.Table(table).FirstOrDefault(x => new[] { "Code", "code", "id", "Id" }.Any(f => x.ContainsKey(f) && x[f] == k));
        }
        static double Num(Dictionary<string, string> row, string field, double def)
        {
            string s; double d;
            return row != null && row.TryGetValue(field, out s) && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : def;
        }
        List<int> Codes(string table)
        {
            var l = new List<int>();
            foreach (var x in sv.Table(table)) { int n; foreach (var f in new[] { "Code", "code", "id", "Id" }) if (x.ContainsKey(f) && int.TryParse(x[f], out n)) { l.Add(n); break; } }
            return l;
        }

        // ---- shared payloads ----
        object RoleObj(Role r)
        {
            return O("roleid", r.RoleId, "ucode", r.Ucode, "rolecode", 1, "rolename", r.RoleName, "pveexp", r.Pveexp, "pvpexp", r.Pvpexp, "honor", r.Honor,
                "gold", r.Gold, "diamond", r.Diamond, "undiamond", r.Undiamond, "level", r.Level, "bulidmapexpandcode", r.BulidMapExpand,
                "parkingmapexpandcode", r.ParkingMapExpand, "explorenum", r.Explore, "roletype", r.RoleType, "signtime", r.SignTime, "issign", r.IsSign, "strategy", 100,
                "pvpgiftstate", r.PvpGiftState, "isoccupy", r.Bully == "none" ? 0 : 1, "occupysec", r.BullySince, "occupyucode", r.Bully, "rankcount", r.RankCount, "bullyucode", r.Bully, "buyexplorenumcount", r.BuyExploreLeft,
                "pvptime", 0, "isreceive", r.ShareTaken ? 1 : 0, "typelistsign", r.SignGifts == "" ? "null" : r.SignGifts);
        }
        object Talent(Role r) { return O("usepoint", r.TalentPoints, "items", L(r.TalentItems)); }
        List<object> Fresh(List<Dictionary<string, object>> builds)
        {
            foreach (var b in builds) Fresh(b);
            return L(builds);
        }
        Dictionary<string, object> Fresh(Dictionary<string, object> b)
        {
            if (b.ContainsKey("bulidstate") && (int)b["bulidstate"] == 3)
                b["duesec"] = (int)Math.Max(0, Convert.ToInt64(b["startsec"]) + (int)b["waitsec"] - GameState.Now);
            return b;
        }
        /// <summary>Trade dinos as sent: one on a trip (state 4) counts down from startsec + waitsec; at its end it is at the
        /// friend's home with the income (3) if it carries a gain, else back home waiting to be loaded (2).</summary>
        List<Dictionary<string, object>> Trips(List<Dictionary<string, object>> dinos)
        {
            foreach (var d in dinos.Where(x => (int)x["dragonstate"] == 4 && x.ContainsKey("startsec")))
            {
                d["duesec"] = (int)Math.Max(0, Convert.ToInt64(d["startsec"]) + (int)d["waitsec"] - GameState.Now);
                if ((int)d["duesec"] == 0) d["dragonstate"] = d.ContainsKey("gain") && Convert.ToInt64(d["gain"]) > 0 ? 3 : 2;
            }
            return dinos;
        }
        void Trip(Dictionary<string, object> d, long gain)
        {
            d["dragonstate"] = 4; d["gain"] = gain; d["startsec"] = GameState.Now;
            d["waitsec"] = d["duesec"] = (int)Num(Row("tradeDragonConfig", d["econdragoncode"]), "Rest_tm", 60);
        }
        List<object> LoginArray(Role r)
        {
            if (r.Token == null) r.Token = Guid.NewGuid().ToString("N");
            return A(r.Token, RoleObj(r), Fresh(r.Buildings), L(Trips(r.EconDragons)), L(r.Products), FriendList(r), L(r.Inparkings), L(r.Outparkings),
                L(r.BattleDragons), St.MedalList(r), L(r.EconDragons.Select(d => O("econdragonid", d["econdragonid"], "econdragoncode", d["econdragoncode"]))),
                O("exploreLimt", r.ExploreMax), O("bullyname", r.Bully == "none" ? "none" : St.RoleByUcode(r.Bully).RoleName), Talent(r));
        }
        List<object> FriendList(Role r)
        {
            return L(r.Friends.Select(f => St.RoleByUcode(f.Key)).Where(f => f != null).Select(f => St.Friend(r, f, r.Friends[f.Ucode])));
        }
        Dictionary<string, object> Find(List<Dictionary<string, object>> l, string key, string id)
        {
            var x = l.FirstOrDefault(o => "" + o[key] == id);
            if (x == null) throw new ServerError(3000);
            return x;
        }
        void Pay(Role r, int gold, int diamond)
        {
            if (r.Gold < gold) throw new ServerError(3001);
            if (r.Diamond < diamond) throw new ServerError(3002);
            r.Gold -= gold; r.Diamond -= diamond;
        }
        /// <summary>A won battle's gift goes to the role: gold and battle experience, with its level-ups.</summary>
        void Won(Role r, Dictionary<string, object> gift)
        {
            r.Gold += (int)gift["gold"];
            r.Pvpexp += (int)gift["pvp_exp"];
            LevelUp(r);
        }
        /// <summary>A level for each roleConfig step the role's battle experience reaches.</summary>
        void LevelUp(Role r)
        {
            var steps = Row("roleConfig", 1);
            string[] need = steps != null && steps.ContainsKey("Battle_lvl_exp") ? steps["Battle_lvl_exp"].Split(',') : new string[0];
            while (r.Level <= need.Length && r.Pvpexp >= int.Parse(need[r.Level - 1])) { r.Pvpexp -= int.Parse(need[r.Level - 1]); r.Level++; }
        }
        /// <summary>A role's battle dinos (battleorder > 0) as fighters [index, code, hp, maxMp, attack], numbered 1..n (sign 1) or -1..-n (sign -1).</summary>
        static List<int[]> Side(Role r, int sign)
        {
            return r.BattleDragons.Where(d => (int)d["battleorder"] > 0).Select((d, i) => new[] { sign * (i + 1), (int)d["battledragoncode"], (int)d["totalhp"], 100, (int)d["totalcommonat"] }).ToList();
        }
        /// <summary>A battle of the role's side (or ours) against the named role's battle dinos, or the first battleDragonConfig dino when no role is named.</summary>
        List<object> Fight(Role r, object head, bool stage, Role foe = null, List<int[]> ours = null)
        {
            // FightManager.Parse layout: [head, [[index, code, hp, maxMp, attack]…] (index>0 ours, <0 enemy), [cmds], star, gift, extra]
            // extra: stage battles null (or [friendUcode, friendName]); PvP-style [[enemyIndex, maxLife]…] (read by survival).
            var team = ours ?? Side(r, 1);
            if (foe != null) team.AddRange(Side(foe, -1));
            else
            {
                var enemy = Codes("battleDragonConfig").DefaultIfEmpty(1).First();
                var row = Row("battleDragonConfig", enemy);
                team.Add(new[] { -1, enemy, (int)Num(row, "life", 500), 100, (int)Num(row, "commoms_fight", 50) });
            }
            int star;
            var cmds = Script(team, out star);
            var gift = O("gold", 100, "count", 0, "pvp_exp", 10, "DNA", "", "econDragonList", A(), "battleDragonList", A(), "equipList", A());
            return A(head, L(team), cmds, star, gift, stage ? null : L(team.Where(f => f[0] < 0).Select(f => A(f[0], f[2]))));
        }
        /// <summary>
        /// The battle script: in each round our side then the enemy's, every living fighter in index order hits the first
        /// living opponent for its attack (or a quarter of the target's max HP when it sends none), until a side is dead
        /// or 30 rounds pass. Each blow is [id, round, master, 2, 50 (plain attack, Skill_050), 0, 0, [[target, hpAfter, 0, rage, -damage]]].
        /// star: 3/2/1 by how many of ours died (0, 1, more), 0 if we lost.
        /// </summary>
        static List<object> Script(List<int[]> fighters, out int star)
        {
            var hp = fighters.ToDictionary(f => f[0], f => f[2]);
            var rage = fighters.ToDictionary(f => f[0], f => 0);
            Func<bool, List<int[]>> side = ours => fighters.Where(f => f[0] > 0 == ours && hp[f[0]] > 0).OrderBy(f => Math.Abs(f[0])).ToList();
            var cmds = new List<object>();
            for (int round = 1; round <= 30 && side(true).Count > 0 && side(false).Count > 0; round++)
                foreach (bool ours in new[] { true, false })
                    foreach (var f in side(ours))
                    {
                        var foes = side(!ours);
                        if (foes.Count == 0) break;
                        var t = foes[0];
                        int dmg = Math.Min(hp[t[0]], f[4] > 0 ? f[4] : Math.Max(1, t[2] / 4));
                        hp[t[0]] -= dmg;
                        rage[t[0]] = Math.Min(t[3], rage[t[0]] + 10);
                        cmds.Add(A(cmds.Count + 1, round, f[0], 2, 50, 0, 0, A(A(t[0], hp[t[0]], 0, rage[t[0]], -dmg))));
                    }
            int dead = fighters.Count(f => f[0] > 0 && hp[f[0]] <= 0);
            star = side(false).Count > 0 || side(true).Count == 0 ? 0 : dead == 0 ? 3 : dead == 1 ? 2 : 1;
            return cmds;
        }

        public Commands(GameServer server)
        {
            sv = server;
            table = new Dictionary<string, Func<Ctx, object>>
            {
                // ---- login server ----
                ["areaget"] = c => O("result", A(O("id", "1", "areaName", "Local", "url", sv.BaseUrl, "socketIp", "127.0.0.1", "socketPort", "" + sv.ChatPort))),
                ["urls"] = c => O("result", O("resourceUrl", sv.BaseUrl + "/res", "payUrl", sv.BaseUrl + "/pay")),
                ["checkVersion"] = c =>
                {
                    var stale = new List<object>();
                    if (c.V != null && c.V.IsArray)
                        foreach (JsonData t in c.V)
                            if (t["version"].ToString() != "1") stale.Add(O("name", t["name"].ToString(), "version", "1"));
                    return stale.Count == 0 ? (object)"0" : stale;
                },
                ["getVersion"] = c => O("result", O("appVersion", "1.1.0", "isForce", "0")),
                ["register"] = c =>
                {
                    var a = St.Register(c.S("loginName"), c.S("password"), c.S("mail"), c.S("phyI"));
                    if (a == null) throw new ServerError(2001);
                    return O("result", a.UserId);
                },
                ["userLogin"] = c =>
                {
                    var a = St.AccountByName(c.S("loginName"));
                    if (a == null || a.Password != c.S("password")) throw new ServerError(2002);
                    return O("result", a.UserId);
                },
                ["quickLogin"] = c => O("result", St.AccountByDevice(c.S("phyId", c.S("phyid"))).UserId),
                ["login"] = c =>
                {
                    var a = St.AccountByName(c.S("rname")) ?? St.AccountById(c.S("rname"));
                    if (a == null || (a.LoginName != "" && a.Password != c.S("password"))) throw new ServerError(2002);
                    return a.UserId;
                },
                ["bindRegister"] = c =>
                {
                    var a = St.AccountByDevice(c.S("phyId"));
                    if (St.AccountByName(c.S("loginName")) != null) return "none";
                    a.LoginName = c.S("loginName"); a.Password = c.S("password"); a.Mail = c.S("mail");
                    return O("result", "1");
                },
                ["getNotice"] = c => O("title", "Notice", "content", "Welcome."),
                ["collectionErros"] = c => Null,
                // ---- role ----
                ["checkUcode"] = c => St.RoleOfUser(c.S("userId")) == null ? 0 : 1,
                ["createRole"] = c =>
                {
                    if (St.AccountById(c.S("userId")) == null) throw new ServerError(2003);
                    if (St.RoleByName(c.S("rolename")) != null) throw new ServerError(2004);
                    var made = St.RoleOfUser(c.S("userId"));
                    if (made == null) { made = St.CreateRole(c.S("userId"), c.S("rolename"), c.I("roletype", 1)); St.SetMainTask(made, GameState.FirstGuideTask); }
                    made.LoginDates.Add(DateTime.Now.ToString("yyyy-MM-dd"));
                    return LoginArray(made);
                },
                ["loginGame"] = c =>
                {
                    var r = St.RoleOfUser(c.S("userId"));
                    if (r == null) throw new ServerError(2005);
                    r.LoginDates.Add(DateTime.Now.ToString("yyyy-MM-dd"));
                    return LoginArray(r);
                },
                ["randomname"] = c => "Player" + St.NewId(),
                ["storeUpgrade"] = c => { Pay(c.Me, c.S("currencytype") == "0" ? 1000 : 0, c.S("currencytype") == "1" ? 10 : 0); return LoginArray(c.Me); },
                ["getExploreNum"] = c => c.Me.Explore + "/" + c.Me.ExploreMax + "," + c.Me.ExploreLeft,
                // Energy refill for 200 diamonds (taken from the unstable ones first, as the client counts); 1: no buys left, 2: too few diamonds.
                ["buyExplorenum"] = c =>
                {
                    var r = c.Me;
                    if (r.BuyExploreLeft <= 0) return 1;
                    if (r.Diamond + r.Undiamond < 200) return 2;
                    int u = Math.Min(r.Undiamond, 200); r.Undiamond -= u; r.Diamond -= 200 - u;
                    r.BuyExploreLeft--; r.Explore = r.ExploreMax;
                    return r.Explore;
                },
                ["getOnlineMessage"] = c => A(O("time", Math.Max(0, c.Me.OnlineSince + c.Me.OnlineWait - GameState.Now), "step", c.Me.OnlineStep)),
                ["getRoleExp"] = c => A(O("level", c.Me.Level, "exp", c.Me.Pvpexp, "diamond", c.Me.Diamond, "undiamond", c.Me.Undiamond, "explorenum", c.Me.Explore, "gold", c.Me.Gold)),
                ["getRoleMessage"] = c =>
                {
                    var t = St.RoleByName(c.S("rolename")) ?? St.RoleByUcode(c.S("ucode")) ?? c.Me;
                    long occupied = c.Me.Bully == t.Ucode ? Math.Min(86400, GameState.Now - c.Me.BullySince) : 0;   // the occupier's hold on the asker
                    return O("rolename", t.RoleName, "ucode", t.Ucode, "level", t.Level, "fighting", 100, "medal", L(t.Medals.Select(m => m["medal"])), "ranking", St.Roles.IndexOf(t) + 1,
                        "roletype", t.RoleType, "position", 0, "route", 0, "isfriend", c.Me.Friends.ContainsKey(t.Ucode) ? 1 : 0, "lastOccupySecs", occupied,
                        "remainOccupySecs", c.Me.Bully == t.Ucode ? 86400 - occupied : 0, "lostMoney", 0, "occupyLevel", c.Me.Bully == t.Ucode ? c.Me.Level : 0, "isrobbed", 0);
                },
                ["getSkipTimes"] = c => c.Me.SkipTimes,
                ["reduceOneSkipTimes"] = c => c.Me.SkipTimes = Math.Max(0, c.Me.SkipTimes - 1),
                ["getEvaluate"] = c => c.Me.Evaluated,
                ["addEvaluate"] = c => { c.Me.Evaluated = 1; return "1"; },
                ["getAdsWards"] = c => { c.Me.Undiamond += 5; return 5; },
                ["buyChallgeCount"] = c => { Pay(c.Me, 0, 100); c.Me.RankCount += 5; return c.Me.RankCount + "/" + c.Me.Diamond; },
                ["refreshState"] = c =>
                {
                    int type = c.I("type");
                    var me = c.Me;
                    object p1 = type == 1 ? A(O("emailcount", me.Mails.Count(m => "" + m["readable"] == "0")))
                        : type == 2 ? A(O("friendcount", me.Friends.Count(f => f.Value == "0")))
                        : type == 3 ? L(me.Buildings.Where(b => new[] { 2, 13, 14, 15 }.Contains((int)b["bulidingcode"])).Select(b => O("bulidingcode", b["bulidingcode"], "duesec", Fresh(b)["duesec"], "state", b["bulidstate"])))
                        : type == 4 ? L(Trips(me.EconDragons).Select(d => O("dragonstate", d["dragonstate"], "econdragonid", d["econdragonid"], "duesec", d["duesec"])))
                        : (object)A();
                    return A(O("type", type), p1);
                },
                ["refreshGame"] = c =>
                {
                    var f = St.RoleByUcode(c.S("friendcode")) ?? c.Me;
                    var o = St.RoleByUcode(f.Bully);   // the friend's occupier
                    return A(O("isoccupy", o == null ? 0 : 1, "occupysec", o == null ? 0 : f.BullySince, "occupydragon", o == null ? A() : L(o.BattleDragons.Take(5).Select(d => d["battledragoncode"])),
                        "occupyucode", f.Bully, "occupyurolename", o == null ? "none" : o.RoleName), Fresh(f.Buildings),
                        // the home's trade dinos: its own and those whose routes end at its inner trade points
                        L(Trips(f.EconDragons).Concat(St.Roles.Where(r => r != f).SelectMany(r => Trips(r.EconDragons))
                            .Where(d => f.Inparkings.Any(i => "" + i["inparkingid"] == "" + d["inparkingid"])))), L(f.Inparkings), L(f.Outparkings), L(f.BattleDragons), Talent(f));
                },
                ["getPackage"] = c =>
                {
                    int from = c.I("from");
                    var head = O("from", from);
                    var me = c.Me;
                    switch (from)
                    {
                        case 2: case 92: return A(head, L(me.Equips));
                        case 91: return A(head, L(me.BattleDragons), L(me.EconDragons));
                        case 93: return A(head, string.Join(",", me.Dna));
                        case 94: case 95: return A(head, L(me.Props));
                        default: return A(head);
                    }
                },
                // ---- mail ----
                ["receiveMail"] = c =>
                {
                    var l = c.Me.Mails.Where(m => "" + m["istag"] == c.S("istag", "0")).ToList();
                    return l.Count == 0 ? (object)"no" : L(l);
                },
                ["sendMail"] = c =>
                {
                    var to = St.RoleByUcode(c.S("friend_ucode")) ?? St.RoleByName(c.S("friend_ucode"));
                    if (to == null) return A("0");
                    to.Mails.Add(O("roleid", c.Me.RoleName, "title", B64(c.S("title")), "text", B64(c.S("text")), "readable", "0", "date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "mailid", (long)St.NewId(), "istag", "0"));
                    return A("1");
                },
                ["readMail"] = c => { foreach (var m in c.Me.Mails.Where(m => "" + m["mailid"] == c.S("mailid"))) m["readable"] = "1"; return Null; },
                ["delMail"] = c => IdSet(c, true),
                ["saveMail"] = c => IdSet(c, false),
                // ---- buildings ----
                ["showBulid"] = c => Fresh(Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"))),
                ["collectCoin"] = c =>
                {
                    var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"));
                    c.Me.Gold += 100;
                    return A(O("gold", c.Me.Gold), O("xy", b["xy"], "bulidstate", b["bulidstate"]));
                },
                ["startBulid"] = c =>
                {
                    var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"));
                    int code = c.I("bulidingcode");
                    Pay(c.Me, (int)Num(Row("bulidConfig", code), "Sale_gold", 0), 0);
                    b["bulidingcode"] = code; b["bulidstate"] = 2;
                    return A(O("gold", c.Me.Gold, "diamond", c.Me.Diamond, "bulidmapexpandcode", c.Me.BulidMapExpand), b, L(c.Me.Products));
                },
                ["endBulid"] = c => { var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid")); b["bulidstate"] = 2; return A(O(), O("xy", b["xy"], "bulidstate", 2)); },
                ["destoryBulid"] = c =>
                {
                    var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"));
                    c.Me.Gold += (int)Num(Row("bulidConfig", b["bulidingcode"]), "Sale_gold", 0);
                    b["bulidingcode"] = 6; b["bulidstate"] = 2;
                    return A(O("gold", c.Me.Gold), O("xy", b["xy"]));
                },
                ["buyPlane"] = c =>
                {
                    Pay(c.Me, c.S("currencytype") == "1" ? 0 : 1000, c.S("currencytype") == "1" ? 10 : 0);
                    c.Me.BulidMapExpand++;
                    var plots = c.Me.Buildings.Where(b => (int)b["bulidingcode"] == 5).ToList();
                    foreach (var b in plots) b["bulidingcode"] = 6;
                    return A(O("gold", c.Me.Gold, "diamond", c.Me.Diamond, "bulidmapexpandcode", c.Me.BulidMapExpand, "parkingmapexpandcode", c.Me.ParkingMapExpand),
                        L(plots.Select(b => O("bulidingid", b["bulidingid"], "xy", b["xy"]))));
                },
                ["radomProduct"] = c => { var l = Codes("productConfig"); return l.Count == 0 ? 1 : l[new Random().Next(l.Count)]; },
                ["radomProductPrice"] = c =>
                {
                    var d = new Dictionary<string, object>();
                    int n = Math.Max(1, sv.Table("productConfig").Count);
                    // The market factor on each product's base price (the client multiplies; 1.0 = the base price).
                    for (int i = 1; i <= n; i++) d["" + i] = 1.0;
                    return d;
                },
                ["startProduct"] = c =>
                {
                    var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"));
                    var rule = Row("ruleConfig", c.S("rulecode"));
                    Pay(c.Me, (int)Num(rule, "Product_cost", 0), 0);
                    b["currentproductid"] = c.I("productcode"); b["rulecode"] = c.I("rulecode", 1); b["bulidstate"] = 3;
                    b["startsec"] = GameState.Now; b["waitsec"] = (int)Num(rule, "Product_tm", 10);
                    return A(O("gold", c.Me.Gold, "diamond", c.Me.Diamond), Fresh(b));
                },
                ["getCostDiamond"] = c => 5,
                ["qucickDoBuliding"] = c =>
                {
                    var b = Find(c.Me.Buildings, "bulidingid", c.S("bulidingid"));
                    Pay(c.Me, 0, c.I("diamond", 5));
                    b["waitsec"] = 0; b["startsec"] = 0; Fresh(b);
                    return A(O("gold", c.Me.Gold, "undiamond", c.Me.Undiamond, "diamond", c.Me.Diamond, "bulidmapexpandcode", c.Me.BulidMapExpand), O("xy", b["xy"]));
                },
                ["endProduct"] = c =>
                {
                    var b = Fresh(Find(c.Me.Buildings, "bulidingid", c.S("bulidingid")));
                    if ((int)b["bulidstate"] != 3 || (int)b["duesec"] > 0) throw new ServerError(3003);
                    int code = (int)b["currentproductid"];
                    var rule = Row("ruleConfig", b["rulecode"]);
                    var p = c.Me.Products.FirstOrDefault(x => (int)x["productcode"] == code);
                    if (p == null) c.Me.Products.Add(p = O("productid", code, "productcode", code, "currentvolume", 0));
                    p["currentvolume"] = (int)p["currentvolume"] + (int)Num(rule, "Product_yield", 10);
                    b["bulidstate"] = 2; b["exp"] = (int)b["exp"] + 10; b["duesec"] = 0;
                    return A(O("xy", b["xy"], "exp", 10, "star", b["star"], "bulidingcode", b["bulidingcode"], "rulecode", b["rulecode"]), p);
                },
                // ---- trade dragons ----
                ["buyEconDragon"] = c =>
                {
                    Pay(c.Me, (int)Num(Row("tradeDragonConfig", c.S("econdragoncode")), "dnaprice", 0), 0);
                    var d = St.EconDragon(c.Me, c.I("econdragoncode", 1));
                    c.Me.EconDragons.Add(d);
                    return O("econdragonid", d["econdragonid"], "econdragoncode", d["econdragoncode"]);
                },
                ["destoryEconDragon"] = c => { var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid")); c.Me.EconDragons.Remove(d); return O("econdragonid", d["econdragonid"]); },
                ["refleshEconDragon"] = c => L(Trips(c.Me.EconDragons).Select(d =>
                {
                    // the friend: whose inner trade point the dino's route goes to
                    var f = St.Roles.FirstOrDefault(r => r != c.Me && r.Inparkings.Any(i => "" + i["inparkingid"] == "" + d["inparkingid"]));
                    return O("econdragonVo", d, "friendname", f == null ? "none" : f.RoleName, "friendtype", f == null ? 0 : f.RoleType);
                })),
                ["dragonEat"] = c => { var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid")); d["duesec"] = 0; return O("econdragonid", d["econdragonid"], "duesec", 0); },
                ["dragonCollectCoin"] = c =>
                {
                    // The income the dino carried (the gain sent with its load); then it rests on its way home.
                    var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid"));
                    long gain = d.ContainsKey("gain") ? Convert.ToInt64(d["gain"]) : 0;
                    c.Me.Gold += (int)gain; Trip(d, 0);
                    return A(O("gold", c.Me.Gold, "pveexp", c.Me.Pveexp), O("econdragoncode", d["econdragoncode"], "econdragonid", d["econdragonid"], "gain", gain));
                },
                ["dragonLoadAndSend"] = c =>
                {
                    var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid"));
                    if (c.V != null && c.V.Keys.Contains("productarr"))
                        foreach (JsonData x in c.V["productarr"])
                        {
                            var p = c.Me.Products.FirstOrDefault(o => "" + o["productcode"] == x["productcode"].ToString());
                            if (p != null) p["currentvolume"] = Math.Max(0, (int)p["currentvolume"] - int.Parse(x["productnum"].ToString()));
                        }
                    Trip(d, c.I("gain"));
                    return A(d, L(c.Me.Products));
                },
                ["dragonQuickEndRest"] = c => { Pay(c.Me, 0, c.I("diamond")); var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid")); d["duesec"] = 0; d["dragonstate"] = 0; return A(O("diamond", c.Me.Diamond), O("econdragonid", d["econdragonid"])); },
                ["bindEconLine"] = c =>
                {
                    var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid"));
                    var f = St.RoleByUcode(c.S("frienducode"));
                    var op = c.Me.Outparkings.FirstOrDefault(o => "" + o["outparkingid"] == c.S("outparkingid")) ?? c.Me.Outparkings.First();
                    // The dino's goal: a free inner trade point at the friend's home. It then waits to be loaded (state 2).
                    var ip = (f ?? c.Me).Inparkings.Where((p, i) => GameState.Open(f ?? c.Me, i)).FirstOrDefault(i => "" + i["isbusy"] == "0");
                    if (ip == null) throw new ServerError(3004);
                    ip["isbusy"] = 1; ip["econdragonid"] = d["econdragonid"];
                    op["econdragonid"] = d["econdragonid"]; op["frienducode"] = c.S("frienducode"); op["isbusy"] = 1;
                    d["outparkingid"] = op["outparkingid"]; d["inparkingid"] = ip["inparkingid"]; d["dragonstate"] = 2;
                    return A(O("friendname", f == null ? "none" : f.RoleName, "friendtype", f == null ? 0 : f.RoleType),
                        O("outparkingid", op["outparkingid"], "ucode", c.Me.Ucode, "xy", op["xy"], "frienducode", c.S("frienducode")), O("inparkingid", ip["inparkingid"], "xy", ip["xy"]), d);
                },
                ["removeEconLine"] = c =>
                {
                    var d = Find(c.Me.EconDragons, "econdragonid", c.S("econdragonid"));
                    var op = c.Me.Outparkings.FirstOrDefault(o => "" + o["econdragonid"] == "" + d["econdragonid"]) ?? c.Me.Outparkings.First();
                    var ip = St.Roles.SelectMany(r => r.Inparkings).FirstOrDefault(i => "" + i["inparkingid"] == "" + d["inparkingid"]) ?? c.Me.Inparkings.First();
                    op["econdragonid"] = 0; op["isbusy"] = 0; op["frienducode"] = "none"; d["dragonstate"] = 0;
                    ip["isbusy"] = 0; ip["econdragonid"] = 0; d["outparkingid"] = 0; d["inparkingid"] = 0;
                    return A(O("econdragonid", d["econdragonid"], "dragonstate", 0, "outparkingid", op["outparkingid"], "inparkingid", ip["inparkingid"]), O("xy", op["xy"]), O("xy", ip["xy"]));
                },
                ["buyOutParking"] = c =>
                {
                    Pay(c.Me, c.S("currencytype") == "1" ? 0 : 1000, c.S("currencytype") == "1" ? 10 : 0);
                    var op = O("outparkingid", St.NewId(), "ucode", c.Me.Ucode, "isbusy", 0, "bulidingcode", 17, "econdragonid", 0, "frienducode", "none", "xy", "8," + (26 + 3 * c.Me.Outparkings.Count));
                    c.Me.Outparkings.Add(op); c.Me.ParkingMapExpand++;
                    return A(O("gold", c.Me.Gold, "diamond", c.Me.Diamond), A(O("outparkingid", op["outparkingid"], "inparkingid", 0, "xy", op["xy"])));
                },
                ["destoryDragon"] = c =>
                {
                    string id = c.S("dragonid");
                    bool econ = c.S("type") == "1";
                    var d = Find(econ ? c.Me.EconDragons : c.Me.BattleDragons, econ ? "econdragonid" : "battledragonid", id);
                    (econ ? c.Me.EconDragons : c.Me.BattleDragons).Remove(d);
                    // the DNA its config promises (dnaprice), of the kind of its quality (C, B, A, S: DNA kinds 0..3)
                    var row = econ ? Row("tradeDragonConfig", d["econdragoncode"]) : Row("battleDragonConfig", d["battledragoncode"]);
                    string q; if (row == null || !row.TryGetValue(econ ? "Quality" : "quality", out q)) q = "C";
                    c.Me.Dna[Math.Max(0, "CBAS".IndexOf(q.ToUpper()))] += (int)Num(row, "dnaprice", 0);
                    return A(econ ? "1" : "2", id);
                },
                // ---- friends ----
                ["showFriend"] = c => FriendList(c.Me),
                ["refreshFrindState"] = c => L(FriendList(c.Me).Where(f => (string)((Dictionary<string, object>)f)["invade"] == "0")),
                ["searchRadomRole"] = c => L(St.Roles.Where(r => r != c.Me && !c.Me.Friends.ContainsKey(r.Ucode)).Take(10).Select(r => St.Friend(c.Me, r, "0"))),
                ["searchFriendByRoleName"] = c => L(St.Roles.Where(r => r != c.Me && (c.S("rolename") == "" || r.RoleName.Contains(c.S("rolename")))).Take(10).Select(r => St.Friend(c.Me, r, "0"))),
                ["applyFriend"] = c =>
                {
                    var f = St.RoleByUcode(c.S("frienducode"));
                    if (f == null) throw new ServerError(4000);
                    if (f == St.Adam) c.Me.Friends[f.Ucode] = f.Friends[c.Me.Ucode] = "1";   // the resident role takes a request at once
                    else if (!f.Friends.ContainsKey(c.Me.Ucode)) f.Friends[c.Me.Ucode] = "0";
                    return f.Ucode;
                },
                ["addfriend"] = c =>
                {
                    var f = St.RoleByUcode(c.S("frienducode"));
                    if (f == null) throw new ServerError(4000);
                    if (c.S("invade", "1") == "0") c.Me.Friends.Remove(f.Ucode);   // a refusal removes the request
                    else { c.Me.Friends[f.Ucode] = c.S("invade", "1"); f.Friends[c.Me.Ucode] = c.S("invade", "1"); }
                    return St.Friend(c.Me, f, c.S("invade", "1"));
                },
                ["deletefriend"] = c =>
                {
                    var f = St.RoleByUcode(c.S("frienducode"));
                    c.Me.Friends.Remove(c.S("frienducode"));
                    if (f != null) f.Friends.Remove(c.Me.Ucode);
                    return A(O("invade", "1", "frienducode", c.S("frienducode"), "friendid", f == null ? 0 : f.RoleId));
                },
                ["addrubbishFriend"] = c => Blacklist(c, St.RoleByUcode(c.S("rubbishFrienducode"))),
                ["addaccuraterubbishFriend"] = c => Blacklist(c, St.RoleByName(c.S("rolename"))),
                ["deleterubbish"] = c =>
                {
                    var f = St.RoleByUcode(c.S("rubbishucode"));
                    if (f == null) throw new ServerError(4000);
                    c.Me.Friends.Remove(f.Ucode);
                    return A(St.Friend(c.Me, f, "0"));
                },
                // ---- props and equipment ----
                ["sellProp"] = c =>
                {
                    var p = Find(c.Me.Props, "propid", c.S("propid"));
                    int n = Math.Min((int)p["count"], c.I("count", 1));
                    p["count"] = (int)p["count"] - n;
                    if ((int)p["count"] <= 0) c.Me.Props.Remove(p);
                    c.Me.Gold += n * (int)Num(Row("propConfig", p["propcode"]), "Sale_gold", 10);
                    return A(O("propid", p["propid"], "count", p["count"], "gold", c.Me.Gold));
                },
                ["sellPropByIds"] = c =>
                {
                    var ids = c.S("propids").Split(',');
                    var sold = c.Me.Props.Where(p => ids.Contains("" + p["propid"])).ToList();
                    int earned = sold.Sum(p => (int)p["count"] * (int)Num(Row("propConfig", p["propcode"]), "Sale_gold", 10));
                    foreach (var p in sold) c.Me.Props.Remove(p);
                    c.Me.Gold += earned;
                    return A(earned, L(sold.Select(p => p["propid"])));   // [0]: the gold earned (SellHandbookAllOne adds it)
                },
                ["useProp"] = c =>
                {
                    var p = Find(c.Me.Props, "propid", c.S("propid"));
                    p["count"] = Math.Max(0, (int)p["count"] - c.I("count", 1));
                    if ((int)p["count"] == 0) c.Me.Props.Remove(p);
                    // the prop's outputs (propConfig Output1..5 "type,code,amount"): energy and gold are the role's; [2..6] the id made by each (0: none)
                    var row = Row("propConfig", p["propcode"]);
                    for (int i = 1; i <= 5; i++)
                    {
                        string o; if (row == null || !row.TryGetValue("Output" + i, out o)) continue;
                        var part = o.Split(',');
                        int n = part.Length > 2 ? int.Parse(part[2]) : 0;
                        if (part[0] == "e") c.Me.Explore = Math.Min(c.Me.ExploreMax, c.Me.Explore + n);
                        else if (part[0] == "g") c.Me.Gold += n;
                    }
                    return A(p["propid"], c.I("count", 1), A(0), A(0), A(0), A(0), A(0));
                },
                ["compoundMap"] = c =>
                {
                    // the materials ("propid,num" in mater1..3) are used up; the handbook is made
                    foreach (var m in new[] { "mater1", "mater2", "mater3" }.Select(k => c.S(k)).Where(v => v.Contains(",")))
                    {
                        var part = m.Split(',');
                        var used = Find(c.Me.Props, "propid", part[0]);
                        used["count"] = (int)used["count"] - int.Parse(part[1]);
                        if ((int)used["count"] <= 0) c.Me.Props.Remove(used);
                    }
                    var p = St.Prop(c.Me, c.I("propcode", 1), 1); c.Me.Props.Add(p); return A(p["propid"]);
                },
                ["updatePropFresh"] = c => "1",
                ["updateEquipFresh"] = c => c.I("equipid"),
                ["saleequip"] = c =>
                {
                    var e = Find(c.Me.Equips, "equipid", c.S("equipid"));
                    c.Me.Equips.Remove(e);
                    c.Me.Gold += (int)Num(Row("equipConfig", e["equipcode"]), "sale_gold", 10);
                    return A(O("gold", c.Me.Gold), e);
                },
                ["saleEquipByIds"] = c =>
                {
                    var ids = c.S("equipids").Split(',');
                    var sold = c.Me.Equips.Where(e => ids.Contains("" + e["equipid"])).ToList();
                    int earned = sold.Sum(e => (int)Num(Row("equipConfig", e["equipcode"]), "sale_gold", 10));
                    foreach (var e in sold) c.Me.Equips.Remove(e);
                    c.Me.Gold += earned;
                    return A(earned, L(sold.Select(e => e["equipid"])));   // [0]: the gold earned (SellEqupAllOne adds it)
                },
                ["refleshequip"] = c =>
                {
                    // buyType -1 shows the shop (a new list the first time), 0 a free refresh (while any are left), 1 a refresh
                    // paid with diamonds. Three hits "type|code|bought"; [1] the counters the shop shows.
                    string type = c.S("buyType");
                    if (type == "1") Pay(c.Me, 0, EquipRefreshCost);
                    else if (type == "0" && c.Me.EquipRefreshes <= 0) return A(A());
                    else if (type == "0") c.Me.EquipRefreshes--;
                    if (type != "-1" || c.Me.ShopHits.Count == 0)
                    {
                        var rows = sv.Table("equipConfig");
                        var rnd = new Random();
                        // the guide's refresh (newGuide 1) offers a mount (type 2) first
                        var mount = c.S("newGuide") == "1" ? rows.FirstOrDefault(r => r["type"] == "2") : null;
                        c.Me.ShopHits = Enumerable.Range(0, 3).Select(i => rows.Count == 0 ? null : i == 0 && mount != null ? mount : rows[rnd.Next(rows.Count)]).Select(r => r == null ? "1|1|0" : r["type"] + "|" + r["code"] + "|0").ToList();
                    }
                    return A(L(c.Me.ShopHits), O("equipcount", c.Me.EquipRefreshes, "gold", c.Me.Gold, "diamond", c.Me.Diamond), EquipRefreshCost);
                },
                ["buyequip"] = c =>
                {
                    // the first offer not yet bought with this type and code
                    int index = c.Me.ShopHits.FindIndex(h => h == c.S("type") + "|" + c.S("equipcode") + "|0");
                    if (index < 0) throw new ServerError(3000);
                    var e = St.Equip(c.Me, c.I("equipcode", 1));
                    Pay(c.Me, (int)Num(Row("equipConfig", e["equipcode"]), "buy_gold", 0), 0);
                    c.Me.Equips.Add(e);
                    var hit = c.Me.ShopHits[index].Split('|');
                    c.Me.ShopHits[index] = hit[0] + "|" + hit[1] + "|1";
                    return A(O("gold", c.Me.Gold), e);
                },
                // equiparr [{isbind, equipid, slot_order}]: 1 puts the gear on the dragon, 0 takes it off; the dragon comes back.
                ["bindequip"] = c =>
                {
                    var d = Find(c.Me.BattleDragons, "battledragonid", c.S("battledragonid"));
                    foreach (JsonData x in c.V["equiparr"])
                    {
                        var e = Find(c.Me.Equips, "equipid", x["equipid"].ToString());
                        bool on = x["isbind"].ToString() == "1";
                        if (on && (int)e["isbind"] == 1) throw new ServerError(3004);
                        e["isbind"] = on ? 1 : 0; e["battledragonid"] = on ? d["battledragonid"] : 0;
                    }
                    d["equips"] = L(c.Me.Equips.Where(e => "" + e["battledragonid"] == "" + d["battledragonid"]).Select(e => e["equipid"]));
                    return d;
                },
                // Upgrading a dragon costs its level × 100 gold: [can, gold, diamond]; Upgrade raises the level and the totals.
                ["isUpgrade"] = c =>
                {
                    var d = Find(c.Me.BattleDragons, "battledragonid", c.S("battledragonid"));
                    int gold = UpgradeGold(d);
                    return A(c.Me.Gold >= gold ? 1 : 0, gold, 0);
                },
                ["Upgrade"] = c =>
                {
                    var d = Find(c.Me.BattleDragons, "battledragonid", c.S("battledragonid"));
                    Pay(c.Me, UpgradeGold(d), 0);
                    return Upgraded(d, d);
                },
                ["showFelement"] = c => A(Upgraded(Find(c.Me.BattleDragons, "battledragonid", c.S("battledragonid")), null)),
                // ---- army ----
                ["setcaptain"] = c =>
                {
                    foreach (var d in c.Me.BattleDragons) d["leader"] = "" + d["battledragonid"] == c.S("battledragonid") ? 1 : 0;
                    return A(c.I("battledragonid"));
                },
                ["setteam"] = c => A(SetOrder(c, c.S("battledragonid"), c.I("battleorder"))),
                // two dragons change places, or one moves to an empty place (battledragonid1 0)
                ["setteamEx"] = c => c.S("battledragonid1") == "0" ? A(SetOrder(c, c.S("battledragonid0"), c.I("battleorder0")), 0)
                    : A(SetOrder(c, c.S("battledragonid0"), c.I("battleorder0")), 0, SetOrder(c, c.S("battledragonid1"), c.I("battleorder1"))),
                ["addFriendDragon"] = c => { var f = St.RoleByUcode(c.S("friendUcode")); return f != null && f.BattleDragons.Count > 0 ? f.BattleDragons[0] : St.BattleDragon(c.Me, 1, 0); },
                ["unlockSlot"] = c =>
                {
                    var d = Find(c.Me.BattleDragons, "battledragonid", c.S("battledragonid"));
                    Pay(c.Me, 0, 10);
                    d["slotnum"] = Math.Max((int)d["slotnum"], c.I("slotNum"));
                    return A(d["slotnum"], d["battledragonid"]);
                },
                // ---- exploration and battles ----
                ["getChaptercodeByUcode"] = c => L(c.Me.Chapters),
                ["getInstancesOfChapter"] = c => L(c.Me.Instances.Where(i => "" + i["chaptercode"] == c.S("chaptercode"))),
                ["discoverInfo"] = c =>
                {
                    var inst = Find(c.Me.Instances, "instanceid", c.S("instanceid"));
                    if (c.Me.Explore <= 0) throw new ServerError(3004);
                    c.Me.Explore--;
                    return Fight(c.Me, inst["instancecode"], true);   // the stage asked for (its guanConfig code)
                },
                ["discoverBattle"] = c =>
                {
                    var f = Fight(c.Me, c.I("guancode", 1), true);
                    var inst = Find(c.Me.Instances, "instanceid", c.S("instanceid"));
                    int star = (int)f[3];
                    if (star > 0)
                    {
                        Won(c.Me, (Dictionary<string, object>)f[4]);
                        inst["progress"] = Math.Min(10, (int)inst["progress"] + 1);
                        inst["avgrating"] = Math.Max((int)inst["avgrating"], star * 2);
                        if ((int)inst["progress"] == 10) inst["status"] = 1;
                    }
                    return f;
                },
                ["guideBattle"] = c => { var f = Fight(c.Me, c.I("guancode", 1), false); if ((int)f[3] > 0) Won(c.Me, (Dictionary<string, object>)f[4]); return f; },
                ["pvpBattle"] = c => Fight(c.Me, 1, false, St.RoleByUcode(c.S("enemyucode"))),
                ["pvpWithUser"] = c => Fight(c.Me, 1, false, St.RoleByUcode(c.S("enemyucode"))),
                // a won occupation: the enemy is occupied by the role from now
                ["occupyUser"] = c =>
                {
                    var foe = St.RoleByUcode(c.S("enemyucode"));
                    var f = Fight(c.Me, 1, false, foe);
                    f[0] = (int)f[3] > 0 ? "W" : "F";
                    if ((int)f[3] > 0 && foe != null) { foe.Bully = c.Me.Ucode; foe.BullySince = GameState.Now; foe.ShareTaken = false; }
                    return f;
                },
                // against the role the territory report (logCode) names
                ["revenge"] = c =>
                {
                    var log = c.Me.FieldLogs.FirstOrDefault(l => "" + l["logCode"] == c.S("logCode"));
                    return Fight(c.Me, 1, false, log == null ? null : St.RoleByUcode("" + log["enemyucode"]));
                },
                // our side: the survive team in its order (battleOrder > 0) with the life each has left, which the fight then leaves it;
                // a won fight passes the next stage
                ["surviveFight"] = c =>
                {
                    var team = c.Me.SurviveTeam.Where(t => (int)t["battleOrder"] > 0).ToList();
                    var f = Fight(c.Me, 1, false, null, team.Select(t => new[] { (int)t["battleOrder"], (int)t["battledragoncode"], (int)t["dragonLife"], 100,
                        (int)Find(c.Me.BattleDragons, "battledragonid", "" + t["battledragonid"])["totalcommonat"] }).ToList());
                    foreach (List<object> cmd in (List<object>)f[2])
                    {
                        var hit = (List<object>)((List<object>)cmd[7])[0];
                        var t = team.FirstOrDefault(x => (int)x["battleOrder"] == (int)hit[0]);
                        if (t != null) t["dragonLife"] = hit[1];
                    }
                    if ((int)f[3] > 0) c.Me.SurviveStep++;
                    return f;
                },
                // the gold is paid only for a won rob, after the fight (0 for a lost one)
                ["rodTarget"] = c =>
                {
                    var f = Fight(c.Me, 1, false, St.RoleByUcode(c.S("tarUcode")));
                    int gold = (int)f[3] > 0 ? 50 : 0;
                    c.Me.Gold += gold;
                    return A(gold, f);
                },
                ["sweepFight"] = c =>
                {
                    var inst = Find(c.Me.Instances, "instancecode", c.S("instancecode"));
                    if (c.Me.Explore < 10) throw new ServerError(3004);
                    c.Me.Explore -= 10;
                    var gifts = A();
                    for (int i = 0; i < 3; i++) { var g = O("gold", 100, "count", 0, "pvp_exp", 10, "DNA", ""); Won(c.Me, g); gifts.Add(g); }
                    return gifts;
                },
                ["getGift"] = c => A(3, O("gold", 100, "count", 0, "pvp_exp", 0, "DNA", "", "econDragonList", A(), "battleDragonList", A(), "equipList", A())),
                ["getDragonCode"] = c => { var o = St.RoleByUcode(c.S("ucode")); return o == null || o.BattleDragons.Count == 0 ? (object)"-1" : L(o.BattleDragons.Take(5).Select(d => d["battledragoncode"])); },
                ["getPvpCdTime"] = c => 0,
                ["getPvpGift"] = c => { c.Me.PvpGiftState = -c.Me.PvpGiftState; Gift(c.Me, c.S("code")); return "1"; },
                // the asker first (the client takes entry 0 as the player), then the others in rank order
                ["getPVPList"] = c => L(((List<object>)PvpList(c)).OrderBy(r => (string)((Dictionary<string, object>)r)["ucode"] != c.Me.Ucode)),
                ["rank"] = c => PvpList(c),
                ["strategy"] = c => PvpList(c),
                // the territory targets: the role's friends (a won occupation visits the target's home as a friend's, PopPvpUp.cs:211-213)
                ["getNeedChallRoles"] = c =>
                {
                    var l = St.Roles.Where(r => r != c.Me && c.Me.Friends.ContainsKey(r.Ucode) && c.Me.Friends[r.Ucode] == "1").Select(r => O("enemyucode", r.Ucode, "rolename", r.RoleName, "level", r.Level,
                        "power", 100 * r.BattleDragons.Count, "roletype", r.RoleType, "maxget", r.Gold / 10)).ToList();
                    return l.Count == 0 ? (object)Null : L(l);
                },
                ["getPvpLog"] = c => c.Me.PvpLogs.Count == 0 ? (object)Null : L(c.Me.PvpLogs),
                ["getFieldLog"] = c => c.Me.FieldLogs.Count == 0 ? (object)Null : L(c.Me.FieldLogs),
                ["rescind"] = c =>
                {
                    if (c.Me.Bully == "none") return Null;
                    long held = GameState.Now - c.Me.BullySince;
                    var r = O("occupygain", (int)(c.Me.Level * held * 0.07), "controlsec", held, "occupysec", c.Me.BullySince, "occupyucode", c.Me.Bully);
                    c.Me.Bully = "none"; c.Me.ShareTaken = false; c.Me.Gold += (int)r["occupygain"];
                    return r;
                },
                ["subagentmoney"] = c =>   // the occupied role's commission, once
                {
                    int share = c.Me.Bully == "none" || c.Me.ShareTaken ? 0 : c.Me.Level * 10;
                    c.Me.Gold += share; c.Me.ShareTaken |= share > 0;
                    return share;
                },
                ["subagentSelfmoney"] = c =>   // the occupier collects rent from the role it occupies
                {
                    string tok; c.R.Form.TryGetValue("token", out tok);
                    var me = St.RoleByToken(tok ?? "") ?? c.Me; var f = St.RoleByUcode(c.S("ucode"));   // "ucode" names the occupied role here
                    int rent = f != null && f.Bully == me.Ucode ? f.Level * 10 : 0;
                    me.Gold += rent;
                    return rent;
                },
                // ---- DNA lab ----
                ["getDnaandbookData"] = c => A(string.Join(",", c.Me.BottleTypes), string.Join(",", c.Me.BottleNums), string.Join(",", c.Me.Dna), string.Join(",", c.Me.BookStates), c.Me.FillsToday),
                // charge (gold) and fillin (diamonds) fill every bottle: [1, 12 types, 12 amounts, gold/diamond change], [0] when short.
                ["charge"] = c => c.Me.Gold < DnaChargeGold ? A(0) : Bottles(c.Me, DnaChargeGold, 0),
                // fillin counts down the fills left today; 10086 when none are left.
                ["fillin"] = c =>
                {
                    if (c.Me.FillsToday <= 0) return A(10086);
                    if (c.Me.Diamond < DnaFillDiamond) return A(0);
                    c.Me.FillsToday--;
                    return Bottles(c.Me, 0, DnaFillDiamond);
                },
                ["collect"] = c =>
                {
                    for (int i = 0; i < 12; i++) { if (c.Me.BottleTypes[i] >= 0) c.Me.Dna[c.Me.BottleTypes[i]] += c.Me.BottleNums[i]; c.Me.BottleTypes[i] = -1; c.Me.BottleNums[i] = 0; }
                    return L(c.Me.Dna);
                },
                // 1000 DNA of a kind become DNA of the next kind: [gained, type, gold change, level], [-1] when short.
                ["convert"] = c =>
                {
                    int type = c.I("type");
                    if (type < 0 || type + 1 >= c.Me.Dna.Length || c.Me.Dna[type] < 1000) return A(-1);
                    c.Me.Dna[type] -= 1000; c.Me.Dna[type + 1] += 100;
                    return A(100, type, 0, 0);
                },
                ["hatchDino"] = c =>
                {
                    // the cost comes from the category's DNA of that kind first, then from the shared
                    int type = c.I("type"), cost = c.I("dnaNum"), own = 4 * c.I("dragonType") + type;
                    if (type < 0 || type > 3 || own >= c.Me.Dna.Length || c.Me.Dna[type] + c.Me.Dna[own] < cost) return A(0);
                    int fromOwn = Math.Min(cost, c.Me.Dna[own]);
                    c.Me.Dna[own] -= fromOwn; c.Me.Dna[type] -= cost - fromOwn;
                    var d = c.I("isFighter") == 1 ? St.BattleDragon(c.Me, c.I("dragonCode", 1), 0) : St.EconDragon(c.Me, c.I("dragonCode", 1));
                    (c.I("isFighter") == 1 ? c.Me.BattleDragons : c.Me.EconDragons).Add(d);
                    return A(1, string.Join(",", c.Me.Dna), d.ContainsKey("battledragonid") ? d["battledragonid"] : d["econdragonid"], type);
                },
                // A draw (type 0 one hand, 1 ten) for the chosen professions (dnaType1..3, 0 none), priced by how many are
                // chosen: [[identify code, quality]…], "8000" when the gold is short.
                ["lotteryDnaBook"] = c =>
                {
                    int picks = new[] { c.I("dnaType1"), c.I("dnaType2"), c.I("dnaType3") }.Count(t => t > 0);
                    int n = c.I("type") == 1 ? 10 : 1, price = new[] { 3000, 3400, 4000, 5000 }[picks] * n;
                    if (c.Me.Gold < price) return "8000";
                    c.Me.Gold -= price;
                    var rnd = new Random();
                    var books = Codes("identifyConfig").DefaultIfEmpty(1).ToList();
                    return L(Enumerable.Range(0, n).Select(i => A(books[rnd.Next(books.Count)], new[] { "c", "b", "a" }[rnd.Next(3)])));
                },
                // ---- behaviour: time, talents, medals, shop, tasks ----
                ["getCurrentSec"] = c => GameState.Now,
                ["getCurrentDate"] = c => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                ["talenttree"] = c => Talent(c.Me),
                ["updatetalenttree"] = c =>
                {
                    c.Me.TalentPoints = c.I("usepoint", c.Me.TalentPoints);
                    c.Me.TalentItems.Clear();
                    if (c.V.Keys.Contains("items"))
                        foreach (JsonData x in c.V["items"]) c.Me.TalentItems.Add(O("num", int.Parse(x["num"].ToString()), "talentname", x["talentname"].ToString()));
                    return Talent(c.Me);
                },
                ["resettalenttree"] = c =>
                {
                    var reset = c.Me.Props.FirstOrDefault(p => (int)p["propcode"] == 173 && (int)p["count"] > 0);
                    if (reset == null) throw new ServerError(3000);
                    reset["count"] = (int)reset["count"] - 1;
                    if ((int)reset["count"] == 0) c.Me.Props.Remove(reset);
                    c.Me.TalentPoints = 0; c.Me.TalentItems.Clear();
                    return O("usepoint", 0);
                },
                ["getmedallist"] = c => St.MedalList(c.Me),
                ["buyVip"] = c =>
                {
                    string medal = c.S("medal");
                    Pay(c.Me, 0, GameState.MedalPrice(medal));
                    c.Me.Medals.RemoveAll(m => "" + m["medal"] == medal);
                    c.Me.Medals.Add(O("duesec", medal.EndsWith("_30D") ? 30 * 86400 : 0, "price", GameState.MedalPrice(medal), "state", 1, "medal", medal, "startsec", GameState.Now));
                    return St.MedalList(c.Me);
                },
                ["getLimitNum"] = c => 99,
                ["buyGoods"] = c =>
                {
                    var g = Row("storeConfig", c.S("id"));
                    int num = c.I("num", 1);
                    int price = (int)(Num(g, "price", 10) * Num(g, "discount_rate", 10) / 10) * num;
                    Pay(c.Me, 0, price);
                    string type = g != null && g.ContainsKey("goods_type") ? g["goods_type"] : "";
                    int code = (int)Num(g, "goods_id", 1);
                    object uid;
                    var dinos = A();
                    for (int i = 0; i < num && type.StartsWith("k_"); i++)
                    {
                        var d = type == "k_1" ? St.BattleDragon(c.Me, code, 0) : St.EconDragon(c.Me, code);
                        (type == "k_1" ? c.Me.BattleDragons : c.Me.EconDragons).Add(d); dinos.Add(d);
                    }
                    if (type.StartsWith("k_")) uid = dinos;
                    else
                    {
                        uid = A(AddProp(c.Me, code, num)["propid"]);
                    }
                    return A(O("id", c.I("id"), "uid", uid, "num", num, "diamond", c.Me.Diamond, "undiamond", c.Me.Undiamond));
                },
                ["showofficialactive"] = c => St.Activities.Count == 0 ? (object)Null
                    : L(St.Activities.Select(a => { var x = new Dictionary<string, object>(a); x["imgurl"] = sv.BaseUrl + a["imgurl"]; return x; })),
                ["queryTaskByType"] = c => L(c.Me.Tasks),
                ["checkTaskAdd"] = c => L(c.Me.Tasks),
                ["tasktouchOff"] = c => L(c.Me.Tasks),
                ["randomTask"] = c =>
                {
                    // A new random task (type 1) from taskConfig (not a guide task, style 0), one the role lacks; isAll "1" fills up to three.
                    foreach (var code in Codes("taskConfig").Where(k => Num(Row("taskConfig", k), "style", 0) != 0 && !c.Me.Tasks.Any(t => "" + t["taskcode"] == "" + k)).ToList())
                    {
                        if (c.Me.Tasks.Count(t => (int)t["type"] != 0) >= 3) break;
                        string[] cause = (Row("taskConfig", code)["cause"] ?? "").Split(',');
                        c.Me.Tasks.Add(O("type", 1, "process", "0", "taskcode", code, "order", "" + c.Me.Tasks.Count, "totalProcess", cause.Length > 1 ? cause[1] : "1"));
                        if (c.S("isAll") != "1") break;
                    }
                    return L(c.Me.Tasks);
                },
                ["taskComplete"] = c =>
                {
                    var t = Find(c.Me.Tasks, "taskcode", c.S("taskcode"));
                    Gift(c.Me, (int)Num(Row("taskConfig", t["taskcode"]), "gift_code", 1));
                    if ((int)t["type"] == 0 && Row("taskConfig", (int)t["taskcode"] + 1) != null) St.SetMainTask(c.Me, (int)t["taskcode"] + 1);   // the main line goes on
                    else if ((int)t["type"] == 0) t["process"] = "0"; else c.Me.Tasks.Remove(t);
                    return L(c.Me.Tasks);
                },
                ["addTaskProcess"] = c =>
                {
                    var t = c.Me.Tasks.FirstOrDefault(o => "" + o["taskcode"] == c.S("taskcode"));
                    if (t == null) return Null;
                    t["process"] = c.S("process");
                    return O("taskcode", t["taskcode"], "process", t["process"], "status", int.Parse(c.S("process", "0")) >= int.Parse((string)t["totalProcess"]) ? 1 : 0);
                },
                ["queryTaskActive"] = c => c.Me.Active,
                ["addTaskActive"] = c =>
                {
                    string k = "type_" + c.S("type");
                    if (c.Me.Active.ContainsKey(k)) { c.Me.Active[k] = (int)c.Me.Active[k] + 1; c.Me.Active["role_active_num"] = (int)c.Me.Active["role_active_num"] + 10; }
                    return c.Me.Active;
                },
                ["receiveBox"] = c => { c.Me.Active["box_" + c.S("box")] = 1; Gift(c.Me, 999 + c.I("box")); return c.Me.Active; },   // chests 1..5 hold gifts 1000..1004
                ["signin"] = c => { c.Me.IsSign = 0; return ++c.Me.SignTime; },
                ["downsigningift"] = c => { c.Me.SignGifts += (c.Me.SignGifts == "" ? "" : ",") + c.S("daytype"); return O("daytype", c.I("daytype")); },
                // the asked step's gift (the step-th giftConfig row) is credited; the next step's wait begins
                ["completeOnline"] = c =>
                {
                    var l = Codes("giftConfig");
                    int step = c.I("step");
                    if (step < 1 || step > l.Count) return "none";
                    c.Me.OnlineStep = step + 1; c.Me.OnlineWait = 300; c.Me.OnlineSince = GameState.Now;
                    return Gift(c.Me, l[step - 1]);
                },
                // each tier of the activity: claimed (-1), claimable once the role has logged in on the days it asks (1), else 0; with its gift code
                ["getActivityByUcode"] = c => L(Tiers(c.S("id")).Select((g, i) => O("index", i + 1, "status", c.Me.ActivityClaims.Contains(c.S("id") + ":" + (i + 1)) ? -1
                    : c.Me.LoginDates.Count >= Goals(c.S("id"))[i] ? 1 : 0, "giftCode", g))),
                ["recevieActivityGift"] = c =>
                {
                    var tiers = Tiers(c.S("id"));
                    int index = c.I("index");
                    if (index < 1 || index > tiers.Count || c.Me.LoginDates.Count < Goals(c.S("id"))[index - 1] || !c.Me.ActivityClaims.Add(c.S("id") + ":" + index)) throw new ServerError(3005);
                    Gift(c.Me, tiers[index - 1]);
                    return O("index", index, "code", tiers[index - 1]);
                },
                // ---- seven-day event ----
                ["getActivitySevenByUcode"] = c => c.Me.SevenLogin == null ? (object)Null : O("asId", "1", "totalCharge", "0.0", "chargeGetStatus", string.Join(",", c.Me.SevenCharge),
                    "loginGetStatus", string.Join(",", c.Me.SevenLogin), "createDate", c.Me.SevenStart),
                ["getActivitySevenTarget"] = c => L(SevenTargets(c.Me, c.I("dayNum", 1)).Select((t, i) => O("day", c.I("dayNum", 1), "orderNum", i + 1, "compStatus", t[0], "getStatus", t[1]))),
                // a finished target (compStatus 1) not yet claimed gives its gift (giftConfig 8400 + 8 × (day − 1) + order); else "none"
                ["getActivityTargetGift"] = c =>
                {
                    int day = c.I("dayNum"), order = c.I("orderNum");
                    var t = SevenTargets(c.Me, day).ElementAtOrDefault(order - 1);
                    if (t == null || t[0] != 1 || t[1] != 0) return "none";
                    t[1] = 1;
                    return Gift(c.Me, 8400 + 8 * (day - 1) + order);
                },
                ["getLoginGift"] = c => SevenClaim(c.Me, c.Me.SevenLogin, c.I("dayNum"), 8407),
                ["getChargeGift"] = c => SevenClaim(c.Me, c.Me.SevenCharge, c.I("dayNum"), 8400),
                // ---- survival ----
                ["getSurvive"] = c => A(L(c.Me.BattleDragons.Where(d => !c.Me.SurviveTeam.Any(t => "" + t["battledragonid"] == "" + d["battledragonid"]))
                    .Select(d => O("battledragonid", d["battledragonid"], "battledragoncode", d["battledragoncode"], "strategy", d["strategy"]))), L(c.Me.SurviveTeam), c.Me.SurviveStep),
                ["getSurviveFightGift"] = c => Gift(c.Me, SurviveGifts[Math.Max(0, Math.Min(c.Me.SurviveStep, SurviveGifts.Length) - 1)]),
                ["giftCodes"] = c => "none",
                // the chosen dinos join the team at full life, in the order given
                ["addSurviveDragons"] = c =>
                {
                    foreach (string id in c.S("dragonIds").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var d = Find(c.Me.BattleDragons, "battledragonid", id.Trim());
                        if (c.Me.SurviveTeam.Any(t => "" + t["battledragonid"] == id.Trim())) continue;
                        c.Me.SurviveTeam.Add(O("surviveBattleId", "" + St.NewId(), "battledragonid", d["battledragonid"], "battledragoncode", d["battledragoncode"],
                            "strategy", d["strategy"], "dragonLife", d["totalhp"], "maxDragonLife", d["totalhp"], "battleOrder", c.Me.SurviveTeam.Count + 1));
                    }
                    return "1";
                },
                ["fightFailBalance"] = c => { c.Me.SurviveTeam.Clear(); c.Me.SurviveStep = 0; return "1"; },
                ["setTeamOrder"] = c => { Find(c.Me.SurviveTeam, "surviveBattleId", c.S("id"))["battleOrder"] = c.I("order"); return "1"; },
                // ---- talk ----
                ["addWorldTalk"] = c =>
                {
                    St.WorldTalk.Add(O("id", St.WorldTalk.Count + 1, "message", c.Me.RoleName + ":" + c.S("message"), "time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    return "1";
                },
                ["showWorldTalk"] = c => L(St.WorldTalk.Where(t => (int)t["id"] > c.I("id"))),
                ["showPrivateTalk"] = c => A(),
                ["addPrivateTalk"] = c => "1",
                // ---- pay server: a stand-in verifies no receipt ----
                ["android_order"] = c => O("failCode", "fail", "result", "0,0"),
                ["ios_order"] = c => O("failCode", "fail", "result", "0,0"),
            };
        }

        /// <summary>The gift (giftConfig) of each survive stage passed, 1.. (later stages: the last).</summary>
        static readonly int[] SurviveGifts = { 1000, 1001, 1002, 1003, 1004 };

        /// <summary>The login days each tier of an activity asks (its logindays, one a tier).</summary>
        List<int> Goals(string id)
        {
            return ((string)St.Activities.First(x => "" + x["code"] == id)["logindays"]).Split(',').Select(int.Parse).ToList();
        }

        /// <summary>The gift codes of an activity's tiers (its rewordcode "giftCode|langKey,…").</summary>
        List<int> Tiers(string id)
        {
            var a = St.Activities.FirstOrDefault(x => "" + x["code"] == id);
            if (a == null) throw new ServerError(3000);
            return ((string)a["rewordcode"]).Split(',').Select(t => int.Parse(t.Split('|')[0])).ToList();
        }

        /// <summary>Mail title and text as the client reads them: Base64 of the UTF-8 text; "roleid" is the sender's role name (shown as "from", the reply address).</summary>
        public static string B64(string s) { return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(s)); }

        /// <summary>A day's seven-day targets ([compStatus, getStatus] by order), three a day.</summary>
        static int[][] SevenTargets(Role r, int day)
        {
            int[][] t;
            if (!r.SevenTargets.TryGetValue(day, out t)) r.SevenTargets[day] = t = new[] { new int[2], new int[2], new int[2] };
            return t;
        }
        /// <summary>A claimable (1) login or charge gift of a day becomes claimed (2) and its gift (giftConfig first + 8 × (day − 1)) is given; else "none".</summary>
        object SevenClaim(Role r, int[] status, int day, int first)
        {
            if (status == null || day < 1 || day > status.Length || status[day - 1] != 1) return "none";
            status[day - 1] = 2;
            return Gift(r, first + 8 * (day - 1));
        }
        /// <summary>Props of a code go to the role: they stack on its prop of that code (a new row when it has none).</summary>
        Dictionary<string, object> AddProp(Role r, int code, int num)
        {
            var p = r.Props.FirstOrDefault(x => (int)x["propcode"] == code);
            if (p == null) r.Props.Add(p = St.Prop(r, code, 0));
            p["count"] = (int)p["count"] + num;
            return p;
        }
        /// <summary>A giftConfig gift goes to the role: gold, diamonds, experience (with its level-ups), and its items (props), dragons, trade dragons and equips ("code:num" each); answers the code.</summary>
        object Gift(Role r, object code)
        {
            var g = Row("giftConfig", code);
            r.Gold += (int)Num(g, "gold", 0); r.Diamond += (int)Num(g, "Diamond", 0); r.Undiamond += (int)Num(g, "UnDiamond", 0);
            r.Pvpexp += (int)Num(g, "pvp_exp", 0); r.Pveexp += (int)Num(g, "pve_exp", 0);
            LevelUp(r);
            foreach (var kind in new[] { "items", "dragons", "edragons", "equips" })
            {
                string list; if (g == null || !g.TryGetValue(kind, out list)) continue;
                foreach (var part in list.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Split(':')))
                {
                    int id = int.Parse(part[0]), num = part.Length > 1 ? int.Parse(part[1]) : 1;
                    if (kind == "items") AddProp(r, id, num);
                    else for (int i = 0; i < num; i++)
                        if (kind == "dragons") r.BattleDragons.Add(St.BattleDragon(r, id, 0)); else if (kind == "edragons") r.EconDragons.Add(St.EconDragon(r, id)); else r.Equips.Add(St.Equip(r, id));
                }
            }
            return code;
        }

        List<object> Bottles(Role r, int gold, int diamond)
        {
            Pay(r, gold, diamond);
            for (int i = 0; i < 12; i++) { r.BottleTypes[i] = i % 3; r.BottleNums[i] = 50 / (i % 3 + 1); }
            var l = A(1); l.AddRange(L(r.BottleTypes)); l.AddRange(L(r.BottleNums)); l.Add(-(gold + diamond));
            return l;
        }

        static int UpgradeGold(Dictionary<string, object> d) { return (int)d["battledragonlevel"] * 100; }

        /// <summary>The dragon one level up (totals +10%), written into into (null: a copy).</summary>
        static Dictionary<string, object> Upgraded(Dictionary<string, object> d, Dictionary<string, object> into)
        {
            var n = into ?? new Dictionary<string, object>(d);
            n["battledragonlevel"] = (int)d["battledragonlevel"] + 1;
            foreach (var k in d.Keys.Where(k => k.StartsWith("total")).ToList()) n[k] = (int)d[k] * 11 / 10;
            return n;
        }

        object IdSet(Ctx c, bool delete)
        {
            var ids = new List<object>();
            if (c.V.Keys.Contains("idset"))
                foreach (JsonData x in c.V["idset"])
                {
                    string id = x["mailid"].ToString();
                    var m = c.Me.Mails.FirstOrDefault(o => "" + o["mailid"] == id);
                    if (m == null) continue;
                    if (delete) c.Me.Mails.Remove(m); else m["istag"] = "1";
                    ids.Add(delete ? O("mailid", m["mailid"], "istag", m["istag"]) : O("mailid", m["mailid"]));
                }
            return ids;
        }

        object Blacklist(Ctx c, Role f)
        {
            if (f == null) throw new ServerError(4000);
            c.Me.Friends[f.Ucode] = "2";
            var o = St.Friend(c.Me, f, "2");
            return A(o);
        }

        Dictionary<string, object> SetOrder(Ctx c, string id, int order)
        {
            var d = Find(c.Me.BattleDragons, "battledragonid", id);
            d["battleorder"] = order; d["isweave"] = order > 0 ? 1 : 0;
            return d;
        }

        object PvpList(Ctx c)
        {
            return L(St.Roles.Select((r, i) => O("ucode", r.Ucode, "rame", r.RoleName, "rank", i + 1, "level", r.Level, "refleshtime", 0, "roletype", r.RoleType,
                "strategy", 100, "battledragoncodelist", L(r.BattleDragons.Select(d => d["battledragoncode"])))));
        }
    }
}
