using System.Linq;
using UnityEngine;
using Xunit;

// Friends, mail and chat jobs I1–I13, run as the start program runs the game (StartRun).
public class SocialTests
{
    const string Login = "UIContainer/Login_UI(Clone)";
    const string Main = "GameApp/UIContainer/MainUI(Clone)";

    // Alice (account "alice"/"secret1") with a friend Bob; Carol is a stranger.
    static void Seed(GameServerStandIn.GameServer s)
    {
        string md5 = string.Concat(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes("secret1")).Select(b => b.ToString("X2")));
        var a = s.State.Register("alice", md5, "alice@example.com", "device-alice");
        var alice = s.State.CreateRole(a.UserId, "Alice", 1);
        var bob = s.State.CreateRole(s.State.Register("bob", md5, "", "d-bob").UserId, "Bob", 2);
        s.State.CreateRole(s.State.Register("carol", md5, "", "d-carol").UserId, "Carol", 3);
        alice.Friends[bob.Ucode] = "1"; bob.Friends[alice.Ucode] = "1";
    }

    static StartRun LogIn(System.Action<GameServerStandIn.GameServer> more = null)
    {
        if (System.Environment.GetEnvironmentVariable("ILOG") != null) { var w = new System.IO.StreamWriter(System.Environment.GetEnvironmentVariable("ILOG"), true) { AutoFlush = true }; System.Console.SetOut(w); Application.logMessageReceived += (t, st, ty) => { if (ty == LogType.Exception) w.WriteLine("  @ " + st); }; }
        var run = new StartRun(s => { Seed(s); if (more != null) more(s); });
        run.ToLoginScreen();
        run.Click(Login + "/BtnAccount");
        run.Click("Login_Desc_UI(Clone)/ToLogin_Btn");
        run.Type("login/login_name_input", "alice");
        run.Type("login/login_passwd_input", "secret1");
        run.Click("login/StartLoginBtn");
        Assert.True(run.Until(() => run.Shown(Main), 60f), "main screen did not open");
        run.Wait(1f);
        return run;
    }

    static void Tap(string m) { var mc = Object.FindObjectOfType<MainCs>(); typeof(MainCs).GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(mc, new object[] { mc.gameObject }); }

    const string Friend = "UIContainer/FriendUI(Clone)";
    static GameServerStandIn.Role R(StartRun run, string name) { return run.Server.State.RoleByName(name); }

    static void OpenFriends(StartRun run)
    {
        Tap("communityInfo");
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
            Assert.Null(run.Find("defScrollView/defFriendItem(Clone)_1"));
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
            run.Click(Friend + "/btnAdd");
            Assert.True(run.Until(() => run.Sent("searchRadomRole") > 0));
            run.Type(Friend + "/addIpt", "Car");
            run.Click(Friend + "/addBtnSearch");
            Assert.True(run.Until(() => run.Sent("searchFriendByRoleName") > 0));
            Assert.Equal("Car", (string)run.Server.RequestsNamed("searchFriendByRoleName").Last().Json["rolename"]);
            Assert.True(run.Until(() => run.Find("addScrollView/addFriendItem(Clone)_0") != null));
            Assert.Equal("Carol", run.Label("addScrollView/addFriendItem(Clone)_0/friends_name"));
            run.Click("addScrollView/addFriendItem(Clone)_0");
            run.Click(Friend + "/addBtnAdd");
            Assert.True(run.Until(() => run.Sent("applyFriend") > 0));
            Assert.True(run.Until(() => R(run, "Carol").Friends.ContainsKey(R(run, "Alice").Ucode)));
            Assert.Null(run.Find("addScrollView/addFriendItem(Clone)_0"));
        }
    }

    [Fact] public void I3_accept_a_friend_request() { StartRun.Fresh(typeof(SocialTests), nameof(I3)); }
    static void I3()
    {
        using (var run = LogIn(s => s.State.RoleByName("Alice").Friends[s.State.RoleByName("Carol").Ucode] = "0"))
        {
            OpenFriends(run);
            Assert.True(run.Until(() => run.Find("reqScrollView/reqFriendItem(Clone)_0") != null));
            Assert.Equal("Carol", run.Label("reqScrollView/reqFriendItem(Clone)_0/friends_name"));
            run.Click("reqScrollView/reqFriendItem(Clone)_0");
            run.Click(Friend + "/reqBtnAgree");
            Assert.True(run.Until(() => R(run, "Alice").Friends[R(run, "Carol").Ucode] == "1"));
            Assert.Equal("1", (string)run.Server.RequestsNamed("addfriend").Single().Json["invade"]);
            Assert.True(run.Until(() => run.Find("defScrollView/defFriendItem(Clone)_1") != null));
            Assert.Null(run.Find("reqScrollView/reqFriendItem(Clone)_0"));
        }
    }

    [Fact] public void I4_delete_a_friend() { StartRun.Fresh(typeof(SocialTests), nameof(I4)); }
    static void I4()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click("defScrollView/defFriendItem(Clone)_0");
            run.Click(Friend + "/defBtnDelete");
            Assert.True(run.Until(() => R(run, "Alice").Friends.Count == 0));
            Assert.True(run.Until(() => run.Find("defScrollView/defFriendItem(Clone)_0") == null));
        }
    }

    [Fact] public void I5_black_list_by_name_and_back() { StartRun.Fresh(typeof(SocialTests), nameof(I5)); }
    static void I5()
    {
        using (var run = LogIn())
        {
            OpenFriends(run);
            run.Click(Friend + "/btnBlack");
            run.Type(Friend + "/blackIpt", "Carol");
            run.Click(Friend + "/blackBtnShield");
            Assert.True(run.Until(() => run.Find("blackScrollView/blackFriendItem(Clone)_0") != null));
            Assert.Equal("Carol", run.Label("blackScrollView/blackFriendItem(Clone)_0/friends_name"));
            Assert.Equal("2", R(run, "Alice").Friends[R(run, "Carol").Ucode]);
            run.Click("blackScrollView/blackFriendItem(Clone)_0");
            run.Click(Friend + "/blackBtnCancel");
            Assert.True(run.Until(() => run.Find("blackScrollView/blackFriendItem(Clone)_0") == null));
            Assert.False(R(run, "Alice").Friends.ContainsKey(R(run, "Carol").Ucode));
        }
    }
}
