using System.Linq;
using UnityEngine;
using Xunit;

// Friends, mail and chat jobs I1–I13, run as the start program runs the game (StartRun).
public class SocialTests
{
    /// <summary>
    /// Main screen root, used to open chat and to check that the world is back after a scene
    /// change.
    /// </summary>
    const string Main = "GameApp/UIContainer/MainUI(Clone)";

    // Alice (account "alice"/"secret1") with a friend Bob (whose device can join the chat); Carol is a stranger.
    static void Seed(GameServerStandIn.GameServer s)
    {
        // Account creates each login and returns its role; the extra numeric argument for Bob and
        // Carol is passed as it stands.
        var alice = StartRun.Account(s, "alice", "Alice");
        var bob = StartRun.Account(s, "bob", "Bob", 2);
        StartRun.Account(s, "carol", "Carol", 3);
        alice.IsSign = 0;   // signed in today: no sign-in reward window over the main screen
        alice.Tasks.Clear();   // past the newbie tasks (main tasks 1-24 hide the chat strip)
        // Friendship is written on both roles as "1". Judged by what the tests assert, "0" is a
        // pending request and "2" a blacked entry.
        alice.Friends[bob.Ucode] = "1"; bob.Friends[alice.Ucode] = "1";
        // This token is what ChatPeer sends in chat.login, so chat tests can act as Bob's device.
        bob.Token = "token-bob";
    }

    static StartRun LogIn(System.Action<GameServerStandIn.GameServer> more = null)
    {
        // The extra step runs after Seed, so it can change roles that Seed created.
        var run = new StartRun(s => { Seed(s); if (more != null) more(s); });
        run.LogIn("alice");
        run.CloseNotice();
        run.Wait(1f);
        return run;
    }

    const string Friend = "UIContainer/FriendUI(Clone)";
    /// <summary>
    /// Looks the role up in server state on every call, so waits see the latest state.
    /// </summary>
    static GameServerStandIn.Role R(StartRun run, string name) { return run.Server.State.RoleByName(name); }

    static void OpenFriends(StartRun run)
    {
        // Button3 is clicked from the main screen; the half-second wait after the screen appears
        // lets its lists fill.
        run.Click("Button3");
        Assert.True(run.Until(() => run.Shown(Friend)), "friend screen did not open");
        run.Wait(0.5f);
    }

    [Fact] public void I1_friend_list() { StartRun.Fresh(typeof(SocialTests), nameof(I1)); }
    static void I1()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            Assert.Equal("Bob", run.Label("defScrollView/defFriendItem(Clone)_0/friends_name"));
            // Only Bob is Alice's friend, so a second row must not exist.
            Assert.Null(run.Find("defScrollView/defFriendItem(Clone)_1"));
            // one tab shows (the friend list), no row template
            Assert.True(run.Shown(Friend + "/defWin/defScrollView"));
            // The buttons of the add, request and black tabs, and the row template, must all be
            // hidden while the friend-list tab is up.
            Assert.False(run.Shown("addBtnSearch") || run.Shown("reqBtnAgree") || run.Shown("blackBtnShield") || run.Shown(Friend + "/defFriendItem"));
            run.Click(Friend + "/btnClose");
            Assert.False(run.Shown(Friend));
        }
    }

    [Fact] public void I2_find_and_add_a_friend() { StartRun.Fresh(typeof(SocialTests), nameof(I2)); }
    static void I2()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click(Friend + "/BtnAdd");
            // Opening the add tab sends searchRadomRole first. The name search goes out only after
            // the partial name is typed, and it carries that name exactly as typed.
            Assert.True(run.Until(() => run.Sent("searchRadomRole") > 0));
            run.Type(Friend + "/WinAdd/addIpt", "Car");
            run.Click(Friend + "/WinAdd/addBtnSearch");
            Assert.True(run.Until(() => run.Sent("searchFriendByRoleName") > 0));
            Assert.Equal("Car", (string)run.Server.RequestsNamed("searchFriendByRoleName").Last().Json["rolename"]);
            Assert.True(run.Until(() => run.Find("WinAdd/ScrollView/UIGrid/FriendItems1(Clone)_0") != null));
            Assert.Equal("Carol", run.Label("WinAdd/ScrollView/UIGrid/FriendItems1(Clone)_0/friends_name"));
            run.Click("WinAdd/ScrollView/UIGrid/FriendItems1(Clone)_0");
            run.Click(Friend + "/WinAdd/BtnAddTo");
            Assert.True(run.Until(() => run.Sent("applyFriend") > 0));
            // Applying writes Alice's ucode into Carol's friend map, and the picked row leaves the
            // result list.
            Assert.True(run.Until(() => R(run, "Carol").Friends.ContainsKey(R(run, "Alice").Ucode)));
            Assert.Null(run.Find("WinAdd/ScrollView/UIGrid/FriendItems1(Clone)_0"));
        }
    }

    [Fact] public void I3_accept_a_friend_request() { StartRun.Fresh(typeof(SocialTests), nameof(I3)); }
    static void I3()
    {
        // Requests from Dave (refused) and Carol (accepted); the refused one does not come back when the lists are refreshed.
        using (var run = LogIn(s =>
        {
            // Registers a fourth account for Dave and creates his role, then marks Dave and Carol
            // as pending ("0") in Alice's map, so two request rows appear.
            s.State.RoleByName("Alice").Friends[s.State.CreateRole(s.State.Register("dave", "x", "", "d-dave").UserId, "Dave", 1).Ucode] = "0";
            s.State.RoleByName("Alice").Friends[s.State.RoleByName("Carol").Ucode] = "0";
        }))
        {
            OpenFriends(run);
            Assert.True(run.Until(() => run.Find("reqScrollView/reqFriendItem(Clone)_1") != null));
            Assert.Equal("Dave", run.Label("reqScrollView/reqFriendItem(Clone)_0/friends_name"));
            run.Click("reqScrollView/reqFriendItem(Clone)_0");
            run.Click(Friend + "/repWin/reqBtnRefuse");
            // Refusing sends one addfriend with invade 0 and removes a row, so Carol moves up to
            // row 0.
            Assert.True(run.Until(() => run.Sent("addfriend") == 1 && run.Find("reqScrollView/reqFriendItem(Clone)_1") == null));
            Assert.Equal("0", (string)run.Server.RequestsNamed("addfriend").Single().Json["invade"]);
            Assert.Equal("Carol", run.Label("reqScrollView/reqFriendItem(Clone)_0/friends_name"));
            run.Click("reqScrollView/reqFriendItem(Clone)_0");
            run.Click(Friend + "/repWin/reqBtnAgree");
            // Agreeing flips Alice's entry for Carol to "1", sends invade 1, and the friend list
            // grows to two rows.
            Assert.True(run.Until(() => R(run, "Alice").Friends[R(run, "Carol").Ucode] == "1"));
            Assert.Equal("1", (string)run.Server.RequestsNamed("addfriend").Last().Json["invade"]);
            Assert.True(run.Until(() => run.Find("defScrollView/defFriendItem(Clone)_1") != null));
            // The refreshState count is taken now and two more requests are awaited, so the lists
            // have been reloaded since the refusal before the screen is reopened.
            int asked = run.Sent("refreshState");   // the world's 10 s poll of the request count, then the screen again
            Assert.True(run.Until(() => run.Sent("refreshState") > asked + 1));
            run.Click(Friend + "/btnClose");
            OpenFriends(run);
            // After the reload no request rows remain, so the refused request stays gone.
            Assert.Null(run.Find("reqScrollView/reqFriendItem(Clone)_0"));
            Assert.Empty(R(run, "Dave").Friends);   // nor is a request made the other way
        }
    }

    [Fact] public void I4_delete_a_friend() { StartRun.Fresh(typeof(SocialTests), nameof(I4)); }
    static void I4()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defWin/defBtnDelete");
            Assert.True(run.Until(() => R(run, "Alice").Friends.Count == 0));
            Assert.True(run.Until(() => run.Find("defScrollView/defFriendItem(Clone)_0") == null));
        }
    }

    [Fact] public void I4_a_friend_on_a_trade_route_cannot_be_deleted() { StartRun.Fresh(typeof(SocialTests), nameof(I4Bound)); }
    static void I4Bound()
    {
        // Setting Bob's ucode on Alice's first outparking ties him to a route, which the client
        // checks before deleting.
        using (var run = LogIn(s => s.State.RoleByName("Alice").Outparkings[0]["frienducode"] = s.State.RoleByName("Bob").Ucode))
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defWin/defBtnDelete");
            Assert.True(run.Until(() => run.Shown("UIContainer/popForForma(Clone)")), "no notice");
            // The notice must show language entry 10268 and no deletefriend request may be sent;
            // Bob stays listed.
            Assert.Equal(CacheManager.languageConfigMap["10268"].Desc, run.Label("popForForma(Clone)/detail"));
            Assert.Equal(0, run.Sent("deletefriend"));
            Assert.Equal("Bob", run.Label("defScrollView/defFriendItem(Clone)_0/friends_name"));
        }
    }

    [Fact] public void I5_black_list_by_name_and_back() { StartRun.Fresh(typeof(SocialTests), nameof(I5)); }
    static void I5()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click(Friend + "/btnBlack");
            run.Type(Friend + "/blackWin/blackIpt", "Carol");
            run.Click(Friend + "/blackWin/blackBtnShield");
            // Shielding by typed name lists Carol as blacked and stores "2" for her in Alice's
            // map. Cancelling removes the entry entirely rather than resetting it.
            Assert.True(run.Until(() => run.Find("blackScrollView/blackFriendItem(Clone)_0") != null));
            Assert.Equal("Carol", run.Label("blackScrollView/blackFriendItem(Clone)_0/friends_name"));
            Assert.Equal("2", R(run, "Alice").Friends[R(run, "Carol").Ucode]);
            run.Click("blackScrollView/blackFriendItem(Clone)_0");
            run.Click(Friend + "/blackWin/blackBtnCancel");
            Assert.True(run.Until(() => run.Find("blackScrollView/blackFriendItem(Clone)_0") == null));
            Assert.False(R(run, "Alice").Friends.ContainsKey(R(run, "Carol").Ucode));
        }
    }

    [Fact] public void I6_visit_a_friend_and_return() { StartRun.Fresh(typeof(SocialTests), nameof(I6)); }
    static void I6()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defWin/defBtnVisit");
            // Scene loads get a 60-second wait instead of the default.
            Assert.True(run.Until(() => run.Shown("UIContainer/FriendHomeUI(Clone)"), 60f), "friend home did not open");
            Assert.Equal("WorldFriendScene", EngineHost.LoadedLevelName);
            // Exactly one refreshGame request, carrying Bob's ucode as friendcode, loads his town.
            Assert.Equal(R(run, "Bob").Ucode, (string)run.Server.RequestsNamed("refreshGame").Single().Json["friendcode"]);
            Assert.Equal("Bob", run.Label("FriendHomeUI(Clone)/friends_name"));
            run.Wait(1f);   // his town's buildings are all up
            run.Click("FriendHomeUI(Clone)/TopLeftAnchor/ReturnBtn");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "World2DScene" && run.Shown(Main), 60f), "did not return home");
            run.Wait(1f);
            // The list is locked while it is read because other code adds to it. Any error
            // collected during the visit and the return fails the test, and all of them are
            // listed.
            lock (run.Errors) Assert.True(run.Errors.Count == 0, string.Join("\n", run.Errors));
        }
    }

    [Fact] public void I7_challenge_a_friend() { StartRun.Fresh(typeof(SocialTests), nameof(I7)); }
    static void I7()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defWin/defBtnLearnFrom");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "Battle2DScene", 60f), "no fight");
            // The single pvpBattle request must name Bob as enemy and Alice as the sender.
            var sent = run.Server.RequestsNamed("pvpBattle").Single().Json;
            Assert.Equal(R(run, "Bob").Ucode, (string)sent["enemyucode"]);
            Assert.Equal(R(run, "Alice").Ucode, (string)sent["ucode"]);
            // The fight plays to its end; the win popup shows the player and power, without the rank block (a friend fight).
            const string Pop = "UIContainer/PopPvpUp(Clone)";
            Assert.True(run.Until(() => run.Shown(Pop), 60f), "no result popup: " + string.Join("\n", run.Errors));
            Assert.Equal("Alice", run.Label(Pop + "/Views/Rolename"));
            // The win popup must show Alice's name and a power of 100, and its close button must
            // be shown for the click below.
            Assert.Equal("100", run.Label(Pop + "/Views/PowerNum"));
            Assert.False(run.Shown(Pop + "/Views/general"));
            Assert.True(run.Shown(Pop + "/close"));
            run.Click(Pop + "/close");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "World2DScene" && run.Shown(Main), 60f), "did not return home");
            run.Wait(1f);
            // (BattleCs.Start logs its own "…prompt" trace as an error on every fight.)
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }

    [Fact] public void I7_a_lost_challenge_shows_the_lose_popup() { StartRun.Fresh(typeof(SocialTests), nameof(I7Lost)); }
    static void I7Lost()
    {
        // Bob's dino (99,999 HP) beats Alice's.
        using (var run = LogIn(s => s.State.RoleByName("Bob").BattleDragons[0]["totalhp"] = 99999))
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defWin/defBtnLearnFrom");
            const string Pop = "UIContainer/PopPvpDown(Clone)";
            Assert.True(run.Until(() => run.Shown(Pop), 60f), "no result popup: " + string.Join("\n", run.Errors));
            Assert.False(run.Shown("UIContainer/PopPvpUp(Clone)"));
            // The lose popup's close label must show language entry 5181, and the win popup must
            // never appear.
            Assert.Equal(CacheManager.languageConfigMap["5181"].Desc, run.Label(Pop + "/close/Label"));
            run.Click(Pop + "/close");
            Assert.True(run.Until(() => EngineHost.LoadedLevelName == "World2DScene" && run.Shown(Main), 60f), "did not return home");
            run.Wait(1f);
            lock (run.Errors) Assert.True(run.Errors.All(e => e.Contains("prompt")), string.Join("\n", run.Errors));
        }
    }

    const string Mail = "UIContainer/MailUI(Clone)";
    static void MailFromBob(GameServerStandIn.GameServer s)
    {
        // C holds the body value; I9 expects the read window to show it as Hello Alice.
        var C = GameServerStandIn.Commands.B64("Hello Alice");
        // Mail 77 starts unread (readable "0") and unstarred (istag "0"). Its roleid holds the
        // sender's name, which the reply and player-card tests rely on.
        s.State.RoleByName("Alice").Mails.Add(GameServerStandIn.Commands.O("roleid", "Bob", "title", GameServerStandIn.Commands.B64("Hi"), "text", C,
            "readable", "0", "date", "2024-05-06 07:08:09", "mailid", 77L, "istag", "0"));
    }

    static void OpenMail(StartRun run)
    {
        run.Click("MailButton");
        // The wait needs at least two receiveMail requests as well as the screen, so the lists are
        // loaded before any row is clicked.
        Assert.True(run.Until(() => run.Shown(Mail) && run.Sent("receiveMail") >= 2), "mail screen did not open");
        run.Wait(0.5f);
    }

    // The mail screen shows that window alone of its five (the others and their parts hidden).
    static void MailWindow(StartRun run, string shown)
    {
        // Each window's visibility must equal whether it is the named one. The failure message
        // names the window and says "hidden" when it should be shown, or "shown" when it should be
        // hidden.
        foreach (string w in new[] { "defMailWin", "starMailWin", "writeMailWin", "readMailWin", "chooseFriendWin" })
            Assert.True(run.Shown(Mail + "/" + w) == (w == shown), w + (w == shown ? " hidden" : " shown"));
    }

    [Fact] public void I8_player_card_from_a_mail() { StartRun.Fresh(typeof(SocialTests), nameof(I8)); }
    static void I8()
    {
        // Bob wears a gold A1 medal (bought for ever).
        using (var run = LogIn(s => { MailFromBob(s); s.State.RoleByName("Bob").Medals.Add(GameServerStandIn.Commands.O("duesec", 0, "price", 900, "state", 1, "medal", "A1_GOLD_Forever", "startsec", 0)); }))
        {
            OpenMail(run);
            run.Click("defMailItem1(Clone)/mail_opening");
            run.Click(Mail + "/readMailWin/readInfoBtn");
            Assert.True(run.Until(() => run.Shown("UIContainer/FriendInfo(Clone)")), "player card did not open");
            // The card is fetched by name: the last getRoleMessage must carry rolename Bob, taken
            // from the mail's sender.
            Assert.Equal("Bob", (string)run.Server.RequestsNamed("getRoleMessage").Last().Json["rolename"]);
            Assert.Equal("Bob", run.Label("FriendInfo(Clone)/labName"));
            // The medal sprite must be zc_01_013 for the medal seeded on Bob.
            Assert.Equal("zc_01_013", run.Find("UIContainer/FriendInfo(Clone)").GetComponent<FriendInfo>().medalsM.spriteName);   // Bob's gold A1 medal
        }
    }

    [Fact] public void I8_player_card_from_a_chat_line() { StartRun.Fresh(typeof(SocialTests), nameof(I8Chat)); }
    static void I8Chat()
    {
        using (var run = LogIn())
        using (var bob = new ChatPeer(run, "token-bob"))
        {
            // TapBobsLine leaves the line's pop-up open. Its info button opens the same player
            // card as the mail does, and the pop-up is hidden afterwards.
            string Line = TapBobsLine(run, bob);
            run.Click(Line + "/content/infoPop/btnInfo");
            Assert.True(run.Until(() => run.Shown("UIContainer/FriendInfo(Clone)")), "player card did not open");
            Assert.Equal("Bob", (string)run.Server.RequestsNamed("getRoleMessage").Last().Json["rolename"]);
            Assert.Equal("Bob", run.Label("FriendInfo(Clone)/labName"));
            Assert.False(run.Shown(Line + "/content/infoPop"));
        }
    }

    [Fact] public void I9_read_star_and_delete_mail() { StartRun.Fresh(typeof(SocialTests), nameof(I9)); }
    static void I9()
    {
        using (var run = LogIn(MailFromBob))
        {
            OpenMail(run);
            MailWindow(run, "defMailWin");
            // The row template and the empty-list placeholder must be hidden, only cloned rows
            // shown.
            Assert.False(run.Shown(Mail + "/defMailItem1") || run.Shown(Mail + "/mailItemNo"));
            run.Click("defMailItem1(Clone)/mail_opening");
            MailWindow(run, "readMailWin");
            Assert.Equal("Hello Alice", run.Label(Mail + "/readMailWin/readLabText"));
            Assert.Equal("Hi", run.Label(Mail + "/readMailWin/readLabHead"));
            Assert.Equal("Bob", run.Label(Mail + "/readMailWin/readLabFrom"));
            // Opening a mail marks it read on the server, awaited because the update arrives after
            // the window switch.
            Assert.True(run.Until(() => (string)R(run, "Alice").Mails[0]["readable"] == "1"));
            run.Click(Mail + "/readMailWin/readBackBtn");
            MailWindow(run, "defMailWin");
            // Ticking the mail and saving stars it: istag becomes "1" and a star row appears.
            run.Click("defMailItem1(Clone)/mail_check");
            run.Click(Mail + "/defMailWin/defMailSaveBtn");
            Assert.True(run.Until(() => run.Find("starMailItem1(Clone)") != null), "mail not starred");
            Assert.Equal("1", (string)R(run, "Alice").Mails[0]["istag"]);
            run.Click(Mail + "/mailStarBtn");
            MailWindow(run, "starMailWin");
            run.Click("starMailItem1(Clone)/mail_check");
            // Deleting a ticked starred mail removes it from the server as well as from the list.
            run.Click(Mail + "/starMailWin/starMailDeleteBtn");
            Assert.True(run.Until(() => run.Find("starMailItem1(Clone)") == null), "mail not deleted");
            Assert.Empty(R(run, "Alice").Mails);
        }
    }

    [Fact] public void I10_write_and_reply_to_mail() { StartRun.Fresh(typeof(SocialTests), nameof(I10)); }
    static void I10()
    {
        using (var run = LogIn(MailFromBob))
        {
            OpenMail(run);
            run.Click(Mail + "/mailWriteBtn");
            MailWindow(run, "writeMailWin");
            run.Click(Mail + "/writeMailWin/writeFriends");   // the friend picker drops down and a pick fills the name
            Assert.True(run.Shown(Mail + "/chooseFriendWin") && run.Shown(Mail + "/writeMailWin"));
            // Picking the first friend row fills the name field with Bob and then hides the
            // picker.
            run.Click("chooseItem1(Clone)_0");
            Assert.Equal("Bob", run.Find(Mail + "/writeMailWin/writeIptName").GetComponent<UIInput>().value);
            Assert.True(run.Until(() => !run.Shown(Mail + "/chooseFriendWin")), "picker still shown");
            run.Click(Mail + "/mailDefBtn");
            run.Click("defMailItem1(Clone)/mail_opening");
            // Reply from a read mail opens the write window with the sender's name already filled
            // in.
            run.Click(Mail + "/readMailWin/readReplyBtn");
            MailWindow(run, "writeMailWin");
            Assert.Equal("Bob", run.Find(Mail + "/writeMailWin/writeIptName").GetComponent<UIInput>().value);
            run.Type(Mail + "/writeMailWin/writeIptTitle", "Re: Hi");
            run.Type(Mail + "/writeMailWin/wirteText", "Hello Bob");
            // The send button is awaited before the click rather than assumed shown right after
            // typing.
            Assert.True(run.Until(() => run.Shown(Mail + "/writeMailWin/writeSendBtn")));
            run.Click(Mail + "/writeMailWin/writeSendBtn");
            Assert.True(run.Until(() => R(run, "Bob").Mails.Count == 1));
            // After sending, Bob holds one mail with Alice as roleid and the body value for Hello
            // Bob, and the title field is cleared.
            Assert.Equal("", run.Find(Mail + "/writeMailWin/writeIptTitle").GetComponent<UIInput>().value);
            var m = R(run, "Bob").Mails[0];
            Assert.Equal("Alice", m["roleid"]);
            Assert.Equal(GameServerStandIn.Commands.B64("Hello Bob"), m["text"]);
        }
    }

    [Fact] public void I10_mail_to_an_unknown_player_is_refused() { StartRun.Fresh(typeof(SocialTests), nameof(I10Unknown)); }
    static void I10Unknown()
    {
        using (var run = LogIn())
        {
            OpenMail(run);
            run.Click(Mail + "/mailWriteBtn");
            run.Type(Mail + "/writeMailWin/writeIptName", "Nobody");
            run.Type(Mail + "/writeMailWin/writeIptTitle", "Hi");
            run.Type(Mail + "/writeMailWin/wirteText", "Hello");
            Assert.True(run.Until(() => run.Shown(Mail + "/writeMailWin/writeSendBtn")));
            run.Click(Mail + "/writeMailWin/writeSendBtn");
            // An unknown name shows DinoMessage with entry 10557, looked up by the locale prefix
            // plus that id. The typed title stays in place.
            Assert.True(run.Until(() => run.Shown("UIContainer/DinoMessage(Clone)")), "no message");
            Assert.Equal(CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "10557"].Desc, run.Label("DinoMessage(Clone)/msgLabel"));
            Assert.Equal("Hi", run.Find(Mail + "/writeMailWin/writeIptTitle").GetComponent<UIInput>().value);
        }
    }

    /// <summary>Bob's device on the chat socket (frames: 4-byte big-endian length + UTF-8 JSON).</summary>
    sealed class ChatPeer : System.IDisposable
    {
        readonly System.Net.Sockets.TcpClient tcp;
        /// <summary>
        /// Filled by the reader thread while the test thread reads it, hence a concurrent queue.
        /// </summary>
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Got = new System.Collections.Concurrent.ConcurrentQueue<string>();
        public ChatPeer(StartRun run, string token)
        {
            tcp = new System.Net.Sockets.TcpClient("127.0.0.1", run.Server.ChatPort);
            // The reader thread reads frames: 4 header bytes give the body length big-endian, e.g.
            // 0,0,1,44 means 300 bytes, and the decoded text goes to Got. It ends when Read
            // returns null at end of stream, or quietly on any exception. Being a background
            // thread, it never holds the process open.
            new System.Threading.Thread(() =>
            {
                var s = tcp.GetStream();
                try
                {
                    while (true)
                    {
                        var h = Read(s, 4); if (h == null) return;
                        var b = Read(s, (h[0] << 24) | (h[1] << 16) | (h[2] << 8) | h[3]); if (b == null) return;
                        Got.Enqueue(System.Text.Encoding.UTF8.GetString(b));
                    }
                }
                catch (System.Exception) { }
            }) { IsBackground = true }.Start();
            // Logs in as Bob with his token, and the constructor returns only once a
            // chat.loginReturn frame has arrived.
            Send("chat.login", "{\"token\":\"" + token + "\"}");
            Assert.True(run.Until(() => Got.Any(g => g.Contains("chat.loginReturn"))));
        }
        /// <summary>
        /// Reads exactly n bytes, looping over short reads. It returns null if the stream ends
        /// first, so a partial frame is dropped.
        /// </summary>
        static byte[] Read(System.IO.Stream s, int n)
        {
            var b = new byte[n];
            for (int got = 0; got < n;) { int k = s.Read(b, got, n - got); if (k <= 0) return null; got += k; }
            return b;
        }
        public void Send(string cmd, string data)
        {
            // The envelope is built by string concatenation: data must already be JSON text, and
            // cmd is inserted as it stands.
            var b = System.Text.Encoding.UTF8.GetBytes("{\"cmd\":\"" + cmd + "\",\"data\":" + data + "}");
            // Prefixes the 4-byte big-endian length, the same framing the reader thread expects.
            var f = new byte[] { (byte)(b.Length >> 24), (byte)(b.Length >> 16), (byte)(b.Length >> 8), (byte)b.Length }.Concat(b).ToArray();
            tcp.GetStream().Write(f, 0, f.Length);
        }
        /// <summary>
        /// Closing the client also ends the reader thread's blocking read.
        /// </summary>
        public void Dispose() { tcp.Close(); }
    }

    const string Chat = "UIContainer/ChatUI(Clone)";
    static string[] Lines(StartRun run, string view)
    {
        // Maps a view name to its window by capitalising it and dropping the trailing View:
        // worldView gives winWorld/worldView, personView gives winPerson/personView. Names must
        // end in View. Only active children count, each read from its ChatItems content label.
        return run.Find(Chat + "/win" + char.ToUpper(view[0]) + view.Substring(1, view.Length - 5) + "/" + view).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<ChatItems>().content.text).ToArray();
    }
    static void OpenChat(StartRun run)
    {
        // The chat button is clicked only after the client's own chat.login is recorded, so the
        // chat screen has a session.
        Assert.True(run.Until(() => run.Server.Requests.Any(r => r.Method == "chat.login")));
        run.Click(Main + "/BottomLeftAnchor/Chat");
        Assert.True(run.Until(() => run.Shown(Chat)), "chat did not open");
        run.Wait(0.3f);
    }

    /// <summary>Opens the chat, where Bob's world line comes in; taps it (its pop-up of actions); returns the line's path.</summary>
    static string TapBobsLine(StartRun run, ChatPeer bob)
    {
        OpenChat(run);
        // Bob's world line must be the only line, so the first row path worldItem1(Clone) is his.
        bob.Send("chat.room", "{\"message\":\"" + GameServerStandIn.Commands.B64("anyone?") + "\"}");
        Assert.True(run.Until(() => Lines(run, "worldView").Length == 1), "Bob's world line not shown");
        run.Wait(0.2f);
        string line = Chat + "/winWorld/worldView/worldItem1(Clone)";
        run.Click(line);
        return line;
    }

    [Fact] public void I11_world_chat() { StartRun.Fresh(typeof(SocialTests), nameof(I11)); }
    static void I11()
    {
        using (var run = LogIn())
        using (var bob = new ChatPeer(run, "token-bob"))
        {
            OpenChat(run);
            run.Type(Chat + "/inputContent", "Hello world");
            run.Click(Chat + "/btnSend");
            Assert.True(run.Until(() => Lines(run, "worldView").Length == 1), "own line not shown");
            // Own lines come back prefixed with the colour-tagged sender name.
            Assert.Equal("[00ff00]Alice:[-] Hello world", Lines(run, "worldView")[0]);
            // Exactly one chat.room request goes out, and its message is the body value for the
            // typed text.
            Assert.Equal(GameServerStandIn.Commands.B64("Hello world"), (string)run.Server.RequestsNamed("chat.room").Single().Json["message"]);
            // Bob's peer receives the line, and the send button's collider is off right after
            // sending.
            Assert.True(run.Until(() => bob.Got.Any(g => g.Contains("\"chat.room\""))));
            Assert.False(run.Find(Chat + "/btnSend").GetComponent<BoxCollider>().enabled);
            bob.Send("chat.room", "{\"message\":\"" + GameServerStandIn.Commands.B64("Hi Alice") + "\"}");
            Assert.True(run.Until(() => Lines(run, "worldView").Length == 2), "Bob's line not shown");
            Assert.Contains("[00ff00]Bob:[-] Hi Alice", Lines(run, "worldView"));
            // The main screen's chat strip mirrors world lines: it holds exactly the two lines,
            // Bob's among them.
            var strip = run.Find(Main + "/BottomLeftAnchor/Chat/chatScrollView").transform.Cast<Transform>().Select(t => t.GetComponent<UILabel>().text).ToList();
            Assert.Contains("[00ff00]Bob:[-] Hi Alice", strip);
            Assert.Equal(2, strip.Count);
        }
    }

    [Fact] public void I11_world_lines_from_a_blacked_player_are_dropped() { StartRun.Fresh(typeof(SocialTests), nameof(I11Black)); }
    static void I11Black()
    {
        // Bob is stored as "2" in Alice's map.
        using (var run = LogIn(s => s.State.RoleByName("Alice").Friends[s.State.RoleByName("Bob").Ucode] = "2"))
        using (var bob = new ChatPeer(run, "token-bob"))
        {
            OpenChat(run);
            // Bob's spam is sent before Alice's line, and the extra half-second wait after hers
            // leaves time for it to arrive; only her line may be shown.
            bob.Send("chat.room", "{\"message\":\"" + GameServerStandIn.Commands.B64("spam") + "\"}");
            run.Type(Chat + "/inputContent", "Hello world");
            run.Click(Chat + "/btnSend");
            Assert.True(run.Until(() => Lines(run, "worldView").Length == 1), "own line not shown");
            run.Wait(0.5f);
            Assert.Equal(new[] { "[00ff00]Alice:[-] Hello world" }, Lines(run, "worldView"));
        }
    }

    [Fact] public void I12_private_chat() { StartRun.Fresh(typeof(SocialTests), nameof(I12)); }
    static void I12()
    {
        using (var run = LogIn())
        using (var bob = new ChatPeer(run, "token-bob"))
        {
            string Line = TapBobsLine(run, bob);
            var chat = run.Find(Line + "/content/infoPop/btnChat");
            // The chat button's collider turns on only after the online check answers; the last
            // chat.checkUser must carry Bob's ucode.
            Assert.True(run.Until(() => chat.GetComponent<BoxCollider>().enabled), "Bob not shown online");
            Assert.Equal(R(run, "Bob").Ucode, (string)run.Server.RequestsNamed("chat.checkUser").Last().Json["userIds"]);
            run.Click(Line + "/content/infoPop/btnChat");
            Assert.True(run.Shown(Chat + "/winPerson"));
            // Tapping chat switches to the private window and prefills the /Name: prefix.
            Assert.Equal("/Bob:", run.Find(Chat + "/inputContent").GetComponent<UIInput>().value);
            const string List = Chat + "/winPerson/friendList";
            run.Click(List + "/ArrowBtn");
            Assert.True(run.Until(() => run.Shown(List + "/parentView/view/itemGrid/friend_00000")), "Bob not listed online");
            Assert.Equal("Bob", run.Label(List + "/parentView/view/itemGrid/friend_00000/friendName"));
            // Private lines are addressed by the /Name: prefix in the input. The row shows To
            // Bob:, and Bob's peer gets a chat.toUserName with the body value.
            run.Type(Chat + "/inputContent", "/Bob:psst");
            run.Click(Chat + "/btnSend");
            Assert.True(run.Until(() => Lines(run, "personView").Length == 1), "own private line not shown");
            Assert.Equal("[ff00ff]To Bob:[-] psst", Lines(run, "personView")[0]);
            Assert.True(run.Until(() => bob.Got.Any(g => g.Contains("\"chat.toUserName\"") && g.Contains(GameServerStandIn.Commands.B64("psst")))));
            // Bob replies by role name, and his line joins the private view as the second row.
            bob.Send("chat.toUserName", "{\"toRoleName\":\"Alice\",\"message\":\"" + GameServerStandIn.Commands.B64("yo") + "\"}");
            Assert.True(run.Until(() => Lines(run, "personView").Length == 2), "Bob's private line not shown");
            Assert.Contains("[ff00ff]Bob:[-] yo", Lines(run, "personView"));
            Assert.Equal("1", run.Find(Main).GetComponent<MainCs>().privateChatNum.text);   // the main screen's badge: Bob's line, not the own one
        }
    }

    [Fact] public void I12_private_line_without_a_name_is_not_sent() { StartRun.Fresh(typeof(SocialTests), nameof(I12NoName)); }
    static void I12NoName()
    {
        using (var run = LogIn())
        {
            OpenChat(run);
            // Without the /Name: prefix nothing is sent and the notice with entry 15372 shows. The
            // send button stays enabled, unlike after the real send in I11.
            run.Click(Chat + "/btnPerson");
            run.Type(Chat + "/inputContent", "psst");
            run.Click(Chat + "/btnSend");
            Assert.Equal(CacheManager.languageConfigMap[GameAppCs.SP.GetLocalizeStr() + "15372"].Desc, run.Label("ShowInfo/item(Clone)/labCont"));
            Assert.Equal(0, run.Sent("chat.toUserName"));
            Assert.True(run.Find(Chat + "/btnSend").GetComponent<BoxCollider>().enabled);
        }
    }

    [Fact] public void I13_system_messages() { StartRun.Fresh(typeof(SocialTests), nameof(I13)); }
    static void I13()
    {
        // Seeds one system message; only its content is checked below.
        using (var run = LogIn(s => s.State.SystemMessages.Add(GameServerStandIn.Commands.O("content", "Maintenance at noon", "turnTime", 30, "time", 1700000000000L,
            "sendDate", 1700000000000L, "beginDate", 0, "endDate", 0, "contentType", "1"))))
        {
            OpenChat(run);
            run.Click(Chat + "/btnSystem");
            Assert.True(run.Until(() => Lines(run, "systemView").Length == 1), "system notice not shown");
            // System lines get their own colour-tagged System: prefix and appear only in the
            // system tab.
            Assert.Equal("[ff8900]System:[-] Maintenance at noon", Lines(run, "systemView")[0]);
        }
    }
}
