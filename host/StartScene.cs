// The start program's part of the engine: it starts the server stand-in, points the engine stand-in at data/,
// builds the scenes as the project's Unity scenes hold them (objects, scripts, inspector values) and takes a
// person's taps and typing as text commands. Script types and fields are looked up by name, so a class that is
// missing from the build is skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GameServerStandIn;
using UnityEngine;

namespace GameHost
{
    public static class StartScene
    {
        public static GameServer Server { get; private set; }

        /// <summary>The login server's host name in GameAppCs (SERVER_TYPE AMAZON); mapped to the server stand-in.</summary>
        public const string LoginHost = "game-server.example:8080";

        // Build index, scene name, objects ("path" or "path:Script,Script") of each scene (the scene scripts' finds);
        // "object.Script.field=Prefix" fills a list field with the object's children named Prefix… (inspector lists);
        // a fourth entry is the layer of the scene's objects (10, the UI layer, where NGUI delivers their taps).
        static readonly string[] World = {
            "World:WorldCs", "SkyScene/Scen/planet", "SkyScene/Scen/mouatain", "SkyScene/Scen/mouatain_02", "SkyScene/Index",
            "GameObject/downleft", "GameObject/topright", "machine/machine_01_0", "machine/machine_01_1", "machine/machine_01_2",
            "machine/machine_01_3", "machine/machine_01_4", "ProducePos2", "ProducePos13", "ProducePos14", "ProducePos15", "tradePos",
            "tagert1/Point", "tagert2/Point", "tagert3/Point", "tagert4/Point", "tagert5/Point",   // battle dragons' stand points
            "TradeMovePoing1", "TradeMovePoing2",   // the way a sent trade dino walks off the map
            "AdBox:AdManager,BoxCollider" };   // the tappable ad object (watch an ad for diamonds)
        /// <summary>Scene objects that hold only the scripts listed (the prefab's whole make-up): no blank parts are made up for them.</summary>
        static readonly string[] Plain = { "AdBox" };
        static readonly object[][] Scenes = {
            new object[] { 0, "LoginScene", null },
            new object[] { 1, "loading", new string[0] },
            new object[] { 2, "World2DScene", World },
            new object[] { 3, "map", new[] { "Map2dCs:Map2dCs", "Map2dCs/Chapter1:UISprite,BoxCollider", "Map2dCs/Chapter2:UISprite,BoxCollider",
                "Map2dCs/Chapter3:UISprite,BoxCollider", "Map2dCs.Map2dCs.chapters=Chapter" }, 10 },
            new object[] { 4, "Battle2DScene", new[] { "Battle:BattleCs", "polySurface6", "polySurface7", "hit_1", "hit_2", "ZD_01_005", "AllBattleCamera" } },
            new object[] { 5, "DNA", new[] { "DNA:DnaController" } },
            new object[] { 6, "formation", new[] { "Formation:FormationCs" }, 10 },
            new object[] { 7, "equipment", new[] { "equipment:EquipController" } },
            new object[] { 8, "Army", new[] { "Army:ArmyController" } },
            new object[] { 9, "talent", new[] { "talent:talentCS" } },
            new object[] { 10, "WorldFriendScene", World.Where(o => !o.StartsWith("AdBox")).ToArray() },   // the ad is the own town's
            new object[] { 11, "store", new[] { "store:Store_SceneCs" } },
            new object[] { 12, "package", new[] { "package:Package_SceneCs" } },
            new object[] { 13, "livelife", new[] { "livelife:LiveCLoad" } },
        };

        /// <summary>The repository folder (the one holding data/config), found upward from the program.</summary>
        public static string RepoRoot
        {
            get
            {
                foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "data", "config"))) return d.FullName;
                return Directory.GetCurrentDirectory();
            }
        }

        /// <summary>
        /// Starts the server stand-in on 127.0.0.1, sets the engine's data folders (DataPath = data/, persistent data in
        /// persistentDataPath or a temp folder), maps the login host name to the server and registers the scene table.
        /// </summary>
        public static GameServer Start(string persistentDataPath = null)
        {
            string data = Path.Combine(RepoRoot, "data");
            // The engine finds scripts by name among the loaded assemblies: load the game's, as the player does.
            GC.KeepAlive(typeof(GameAppCs).Assembly);
            Server = new GameServer(data);
            Server.Start();
            EngineHost.DataPath = data;
            EngineHost.PersistentDataPath = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "game-host");
            Directory.CreateDirectory(EngineHost.PersistentDataPath);
            EngineHost.MapHost(LoginHost, "127.0.0.1:" + Server.HttpPort);
            foreach (object[] s in Scenes)
            {
                string[] objects = (string[])s[2];
                int layer = s.Length > 3 ? (int)s[3] : 0;
                EngineHost.RegisterScene((int)s[0], (string)s[1], objects == null ? (Action)(() => Build()) : () => BuildObjects(objects, layer));
            }
            return Server;
        }

        public static void Stop()
        {
            if (Server != null) Server.Dispose();
            Server = null;
        }

        // ---- scene 0: the persistent GameApp root and the login scene ----

        /// <summary>Builds the login scene (build index 0) and wakes it; returns the GameApp object.</summary>
        public static GameObject Build()
        {
            var roots = new List<GameObject>();
            GameObject app = Root("GameApp", roots, false, "AudioSource");
            Component appCs = Add(app, "GameAppCs");
            Add(app, "ExceptionCatch");   // error and crash report upload

            GameObject ui = Child(app, "UIContainer", false);
            Component uiMgr = Add(ui, "UI_2DManagerCs");
            GameObject cam3d = Child(app, "CameraFor3D", true, "Camera", "BlurEffect");
            GameObject cam2d = Child(app, "CameraFor2D", true, "Camera", "Camera2DCs");
            GameObject ngui = Child(app, "NGUICamera", true, "Camera", "UICamera", "AudioSource", "MyAudioSource");
            GameObject light = Child(app, "Light", true, "Light");
            GameObject bubble = Child(cam3d, "BubbleCamera", true, "Camera", "BubbleCamera");   // BubbleManager finds it there
            GameObject protocol = Child(app, "ProtocolCamera", true, "Camera");
            GameObject eventPop = Child(protocol, "EventPop", true, "TweenAlpha");
            Child(eventPop, "Label_Event", true, "UILabel");
            eventPop.SetActive(false);     // the live-event banner shows when an event comes
            GameObject lead = Child(app, "LeadCamera", true, "Camera");
            GameObject ship = Child(app, "ShipCamera", true, "Camera");
            // What each camera renders (so which taps its rays reach): bubbles 14, guide and protocol their own.
            bubble.GetComponent<Camera>().cullingMask = 1 << 14;
            protocol.GetComponent<Camera>().cullingMask = 1 << 16; lead.GetComponent<Camera>().cullingMask = 1 << 17;
            GameObject mask = Child(app, "EventMask", true); mask.SetActive(false);
            GameObject back = Child(app, "ProtocolBack", true); back.SetActive(false);
            GameObject backSprite = Child(back, "ProtocolBackSprite", true, "ProtocolUI");
            GameObject small = Child(ui, "SmallLoadUI", true, "SmallLoadCs", "BoxCollider"); small.SetActive(false);
            GameObject info = Child(ui, "ShowInfo", true, "ShowInfoUICs");
            GameObject leadObj = Child(app, "LeadObj", true); leadObj.SetActive(false);

            SetEnum(appCs, "SERVER_TYPE", "AMAZON");
            SetEnum(appCs, "LOAD_TYPE", "AssetBundle");
            SetEnum(appCs, "PAY_CHANNEL", null);
            Set(appCs, "ForceLogin", false);
            Set(appCs, "UIContainer", ui);
            Set(appCs, "Ui2dManager", uiMgr);
            Set(appCs, "CameraFor3D", cam3d.GetComponent<Camera>());
            Set(appCs, "game2d", Comp(cam2d, "Camera2DCs"));
            Set(appCs, "NGUICamera", ngui.GetComponent<Camera>());
            Set(appCs, "uiCamera", ngui.GetComponent<UICamera>());
            Set(appCs, "light", light.GetComponent<Light>());
            Set(appCs, "bubbleCamera", bubble.GetComponent<Camera>());
            Set(appCs, "protocolCamera", protocol.GetComponent<Camera>());
            Set(appCs, "leadCamera", lead.GetComponent<Camera>());
            Set(appCs, "ShipCamera", ship.GetComponent<Camera>());
            Set(appCs, "EventMaskobj", mask);
            Set(appCs, "protocolBack", back);
            Set(appCs, "protocolBackSprite", backSprite);
            Set(appCs, "smallLoadCs", small);
            Set(appCs, "showInfo", Comp(info, "ShowInfoUICs"));
            Set(appCs, "leadObj", leadObj);

            // The login windows: prefabs (templates) carrying their scripts; UI_2DManagerCs.Awake instantiates them.
            Set(uiMgr, "camera2d", cam2d.GetComponent<Camera>());
            Set(uiMgr, "loginCs", Prefab("Login_UI", "LoginCs"));
            Set(uiMgr, "loadDinoMsg", Prefab("DinoMessage", "DinoMessage"));
            Set(uiMgr, "loadCreateRoleUI", Prefab("Create_Role_UI", "Create_Role_UI"));
            Set(uiMgr, "loadLoginDescUI", Prefab("Login_Desc_UI", "Login_Desc_UI"));
            Set(uiMgr, "loadLoginRegOrLoginUI", Prefab("Login_RegOrLogin_UI", "Login_RegOrLogin_UI"));
            Set(uiMgr, "loadLoginProgress", Prefab("LoginProgress", "LoginProgress"));
            Set(uiMgr, "mainLoginServer", Prefab("LoginServer", "LoginServer"));
            Component login = Get(uiMgr, "loginCs") as Component;
            if (login != null) Rewire(login, "PlayeBtn", "ActionBottomRight", "BtnPlaye");
            Component regOrLogin = Get(uiMgr, "loadLoginRegOrLoginUI") as Component;
            foreach (string f in new[] { "login_name_input", "login_passwd_input", "StartLoginBtn", "Select_Reg_Btn", "findpasswd" })
                if (regOrLogin != null) Rewire(regOrLogin, f, "login");
            foreach (string f in new[] { "reg_name_input", "reg_passwd_input", "reg_passwd_input1", "reg_email_input", "StartRegBtn", "Select_Login_Btn" })
                if (regOrLogin != null) Rewire(regOrLogin, f, "register");
            // The login windows on the full windows' layer 11 (a login pop's close, model 7 or 8, gives it back to NGUI's
            // camera), the message box on the pops' layer 12 (it also shows over the world's windows).
            foreach (string f in new[] { "loginCs", "loadCreateRoleUI", "loadLoginDescUI", "loadLoginRegOrLoginUI", "loadLoginProgress", "mainLoginServer" })
                Layer(Get(uiMgr, f) as Component, 11);
            Layer(Get(uiMgr, "loadDinoMsg") as Component, 12);
            // The title window is saved hidden (it opens once the version check is done), and so is the server list
            // (BtnServer opens it), with its three item templates hidden.
            Component loginServer = Get(uiMgr, "mainLoginServer") as Component;
            if (login != null) login.gameObject.SetActive(false);
            if (loginServer != null) loginServer.gameObject.SetActive(false);
            foreach (string item in new[] { "serverItems1", "serverItems2", "serverItems3" })
            {
                Component c = loginServer != null ? Get(loginServer, item) as Component : null;
                if (c != null) c.gameObject.SetActive(false);
            }

            // The intro story sits beside the login window (it looks for UIContainer/Login_UI(Clone)).
            GameObject story = Child(ui, "Story", true, "ACamC");
            Component acam = Comp(story, "ACamC");
            if (acam != null)
            {
                GameObject dialog = Child(story, "DialogCamera", true, "Camera", "UICamera");
                Set(acam, "DialogCam", dialog.GetComponent<Camera>());
                Set(acam, "OtherCams", new List<Camera> { cam3d.GetComponent<Camera>(), ngui.GetComponent<Camera>() });
                Set(acam, "LoadSmall", small);
                Set(acam, "Login", null);   // found at run time (UIContainer/Login_UI(Clone))
                foreach (string hidden in new[] { "Gobtn", "detail", "detailEn" })
                {
                    object o = Get(acam, hidden);
                    GameObject g = o is Component ? ((Component)o).gameObject : o as GameObject;
                    if (g != null) g.SetActive(false);
                }
                Rewire(acam, "Gobtn", "back");   // the skip button goes with the story's background
                // The story's own animation: the shown text (under pare) fades in over 10 s; its end calls setEnd (the skip button).
                foreach (string text in new[] { "detail", "detailEn" })
                {
                    Rewire(acam, text, "pare");
                    Component label = Get(acam, text) as Component;
                    if (label == null) continue;
                    TweenAlpha tween = label.gameObject.AddComponent<TweenAlpha>();
                    tween.from = 0f; tween.duration = 10f;
                    tween.onFinished.Add(new EventDelegate((MonoBehaviour)acam, "setEnd"));
                }
            }

            // Singletons the scene supplies, and the login background.
            Root("NewbieGuideManager", roots, true, "AudioSource", "NewbieGuideManager");
            Root("TimeIni", roots, true, "TimeIni");
            Root("LoginBackground", roots, true, "LoginSceneAdapt");
            foreach (GameObject r in roots) r.SetActive(true);
            return app;
        }

        /// <summary>Builds a scene from its object list (placeholder objects carrying the named scripts) and wakes it.</summary>
        static void BuildObjects(string[] objects, int layer)
        {
            var roots = new List<GameObject>();
            foreach (string spec in objects)
            {
                if (spec.Contains("="))
                {
                    string[] w = spec.Split('='), f = w[0].Split('.');
                    GameObject owner = roots.First(r => r.name == f[0]);
                    var list = owner.transform.Cast<Transform>().Where(t => t.name.StartsWith(w[1])).Select(t => t.gameObject).ToList();
                    Set(Comp(owner, f[1]), f[2], list);
                    continue;
                }
                string[] parts = spec.Split(':');
                string[] path = parts[0].Split('/');
                GameObject go = roots.FirstOrDefault(r => r.name == path[0]);
                if (go == null) (go = Root(path[0], roots, !Plain.Contains(path[0]))).layer = layer;
                for (int i = 1; i < path.Length; i++)
                {
                    Transform t = go.transform.Cast<Transform>().FirstOrDefault(c => c.name == path[i]);
                    if (t == null) (t = Child(go, path[i], true).transform).gameObject.layer = layer;
                    go = t.gameObject;
                }
                if (parts.Length > 1) foreach (string s in parts[1].Split(',')) Add(go, s);
            }
            foreach (GameObject r in roots) r.SetActive(true);
        }

        // ---- building helpers ----

        static GameObject Root(string name, List<GameObject> roots, bool placeholder, params string[] scripts)
        {
            GameObject go = placeholder ? GameObject.CreatePlaceholder(name) : new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            foreach (string s in scripts) Add(go, s);
            return go;
        }

        static GameObject Child(GameObject parent, string name, bool placeholder, params string[] scripts)
        {
            GameObject go = placeholder ? GameObject.CreatePlaceholder(name) : new GameObject(name);
            go.transform.parent = parent.transform;     // inactive through its (still inactive) root
            foreach (string s in scripts) Add(go, s);
            return go;
        }

        /// <summary>A prefab (template, not in the scene) carrying the named script; the script's component, or null if missing.</summary>
        static Component Prefab(string name, string script)
        {
            Type t = ScriptType(script);
            return t == null ? null : GameObject.CreatePlaceholder(name, true, t).GetComponent(t);
        }

        /// <summary>Puts a prefab's objects on a layer, as the prefab saves them.</summary>
        static void Layer(Component c, int layer)
        {
            if (c != null) foreach (Component t in c.gameObject.GetComponentsInChildren(typeof(Transform), true)) t.gameObject.layer = layer;
        }

        /// <summary>
        /// Moves the blank child made for a widget field to where the prefab has it: under the object of another field,
        /// or at a path (e.g. ActionBottomRight/BtnPlaye), optionally renamed.
        /// </summary>
        static void Rewire(Component c, string field, string parent, string name = null)
        {
            object o = Get(c, field);
            GameObject g = o is Component ? ((Component)o).gameObject : o as GameObject;
            if (g == null) return;
            GameObject p = Get(c, parent) as GameObject;
            g.transform.parent = p != null ? p.transform : c.transform.Find(parent);
            if (name != null) g.name = name;
        }

        static Type ScriptType(string name)
        {
            Type t = EngineHost.FindType(name);
            return t != null && typeof(Component).IsAssignableFrom(t) ? t : null;
        }

        static Component Add(GameObject go, string script)
        {
            Type t = ScriptType(script);
            return t == null ? null : go.GetComponent(t) ?? go.AddComponent(t);
        }

        static Component Comp(GameObject go, string script)
        {
            Type t = ScriptType(script);
            return t == null ? null : go.GetComponent(t);
        }

        static FieldInfo Field(object target, string name)
        {
            return target == null ? null : target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        static object Get(object target, string name)
        {
            FieldInfo f = Field(target, name);
            return f == null ? null : f.GetValue(target);
        }

        /// <summary>
        /// Sets an inspector field by name (skipped when the field is missing or the value does not fit). A blank child
        /// the engine stand-in made up for the field is removed.
        /// </summary>
        static void Set(object target, string name, object value)
        {
            FieldInfo f = Field(target, name);
            if (f == null || (value != null && !f.FieldType.IsInstanceOfType(value))) return;
            object old = f.GetValue(target);
            GameObject blank = old is Component ? ((Component)old).gameObject : old as GameObject;
            f.SetValue(target, value);
            if (blank != null && blank.isPlaceholder && target is Component && blank.transform.parent == ((Component)target).transform)
                UnityEngine.Object.DestroyImmediate(blank);
        }

        /// <summary>Sets an enum field to the named entry (null: leave the first entry).</summary>
        static void SetEnum(object target, string name, string entry)
        {
            FieldInfo f = Field(target, name);
            if (f != null && f.FieldType.IsEnum && entry != null && Enum.IsDefined(f.FieldType, entry)) f.SetValue(target, Enum.Parse(f.FieldType, entry));
        }

        // ---- a person's input ----

        /// <summary>Path of an object from its root (names joined with '/').</summary>
        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }

        static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in EngineHost.RootObjects()) Collect(r.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
        }

        /// <summary>
        /// Finds an object by its full path, else by a path suffix or its name; active objects first. A part
        /// "name#n" picks the nth (from 1, in screen order) of the objects the path up to there names, and the
        /// rest of the path is found under it. Null when nothing matches or the match is not unique (the reason is in error).
        /// </summary>
        public static GameObject Find(string path, out string error)
        {
            error = null;
            path = path.Trim().Trim('/');
            List<GameObject> all = SceneObjects().ToList();
            int mark = path.IndexOf('#'), n;
            if (mark > 0)
            {
                int end = path.IndexOf('/', mark);
                if (end < 0) end = path.Length;
                List<GameObject> some = Matches(all, path.Substring(0, mark));
                if (!int.TryParse(path.Substring(mark + 1, end - mark - 1), out n) || n < 1 || n > some.Count)
                {
                    error = "no object " + path + " (" + some.Count + " named so)";
                    return null;
                }
                all = new List<GameObject>();
                Collect(some[n - 1].transform, all);
                path = PathOf(some[n - 1]) + path.Substring(end);
            }
            List<GameObject> hits = Matches(all, path);
            if (hits.Count == 1) return hits[0];
            error = hits.Count == 0 ? "no object " + path : "ambiguous " + path + ": " + string.Join(", ", hits.Take(5).Select(PathOf));
            return null;
        }

        static List<GameObject> Matches(List<GameObject> all, string path)
        {
            List<GameObject> hits = all.Where(g => PathOf(g) == path).ToList();
            if (hits.Count == 0) hits = all.Where(g => PathOf(g).EndsWith("/" + path)).ToList();
            if (hits.Count > 1 && hits.Any(g => g.activeInHierarchy)) hits = hits.Where(g => g.activeInHierarchy).ToList();
            return hits;
        }

        public static GameObject Find(string path) { string e; return Find(path, out e); }

        /// <summary>Taps an object as a person would (through the NGUI event camera); false if missing or unreachable.</summary>
        public static bool Click(string path)
        {
            return Tap(Find(path));
        }

        /// <summary>A tap on the screen's windows goes through NGUI; one on the world (objects outside GameApp: buildings, their bubbles) through the mouse and the cameras' rays.</summary>
        public static bool Tap(GameObject go)
        {
            // NGUI delivers taps on UI and on scene objects that listen for NGUI events (the map's chapters); others get the mouse.
            return go != null && (go.transform.root.name == "GameApp" || go.GetComponents<UIEventListener>().Length > 0 ? UICamera.Tap(go) : Input.Tap(go));
        }

        /// <summary>Types text into the UIInput of an object.</summary>
        public static bool Type(string path, string text)
        {
            GameObject go = Find(path);
            return go != null && UICamera.Type(go, text);
        }

        /// <summary>What a person sees under an object (or every root): active objects, indented, with texts and states.</summary>
        public static string Show(GameObject root = null)
        {
            var sb = new StringBuilder();
            foreach (GameObject r in root != null ? new[] { root } : EngineHost.RootObjects()) Show(r.transform, 0, sb);
            return sb.ToString();
        }

        // Worth showing: active, and holding something besides a transform or an atlas (or a child that does).
        static bool Visible(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return false;
            if (t.gameObject.GetComponents<Component>().Any(c => !(c is Transform || c is UIAtlas))) return true;
            return t.Cast<Transform>().Any(Visible);
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            GameObject g = t.gameObject;
            if (!g.activeInHierarchy || (depth > 0 && !Visible(t))) return;
            sb.Append(' ', depth * 2).Append(g.name);
            UILabel label = g.GetComponents<UILabel>().FirstOrDefault();
            if (label != null && label.text != "") sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = g.GetComponents<UISprite>().FirstOrDefault();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [").Append(sprite.spriteName).Append(']');
            UIInput input = g.GetComponents<UIInput>().FirstOrDefault();
            if (input != null) sb.Append(" <input \"").Append(input.value).Append("\">");
            UIToggle toggle = g.GetComponents<UIToggle>().FirstOrDefault();
            if (toggle != null) sb.Append(toggle.value ? " (on)" : " (off)");
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
        }

        /// <summary>The windows a person sees now: the scene and the active windows under UIContainer.</summary>
        public static string Screen()
        {
            GameObject ui = GameObject.Find("GameApp/UIContainer");
            string windows = ui == null ? "" : string.Join(", ", ui.transform.Cast<Transform>()
                .Where(t => t.gameObject.activeInHierarchy && t.localScale.x > 0.5f).Select(t => t.name));
            return "[" + EngineHost.LoadedLevelName + "] " + windows;
        }

        /// <summary>
        /// Runs one command line: click PATH | type PATH TEXT | key NAME | show [PATH] | wait SECONDS (returns the seconds to wait)
        /// | pause | resume | quit. Writes what the person sees to output.
        /// </summary>
        public static float Execute(string line, TextWriter output)
        {
            line = (line ?? "").Trim();
            if (line == "" || line.StartsWith("#")) return 0f;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            string error = null;
            switch (cmd)
            {
                case "click":
                {
                    GameObject go = Find(rest, out error);
                    if (go == null) output.WriteLine(error);
                    else if (!Tap(go)) output.WriteLine("not tappable now: " + PathOf(go));
                    return 0f;
                }
                case "type":
                {
                    // The path is the longest prefix that names an object; the rest is the text.
                    string[] words = rest.Split(' ');
                    for (int n = words.Length; n >= 1; n--)
                    {
                        GameObject go = Find(string.Join(" ", words.Take(n)), out error);
                        if (go == null) continue;
                        if (!UICamera.Type(go, string.Join(" ", words.Skip(n)))) output.WriteLine("no input there: " + PathOf(go));
                        return 0f;
                    }
                    output.WriteLine("no object " + rest);
                    return 0f;
                }
                case "show":
                {
                    GameObject go = rest == "" ? null : Find(rest, out error);
                    if (rest != "" && go == null) output.WriteLine(error);
                    else output.Write(Show(go));
                    return 0f;
                }
                case "wait":
                {
                    float s;
                    if (float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return s;
                    output.WriteLine("wait <seconds>");
                    return 0f;
                }
                case "key":
                {
                    // A device key, e.g. the Android Back key (Escape).
                    KeyCode k;
                    if (Enum.TryParse(rest, true, out k)) EngineHost.PressKey(k);
                    else output.WriteLine("key Escape | Menu | Return");
                    return 0f;
                }
                case "pause":
                case "resume":
                    EngineHost.ApplicationPause(cmd == "pause");   // the app to the background and back
                    return 0f;
                case "quit":
                    Application.Quit();
                    return 0f;
                default:
                    output.WriteLine("commands: click PATH | type PATH TEXT | key NAME | show [PATH] | wait SECONDS | pause | resume | quit");
                    return 0f;
            }
        }
    }
}
