/*
 * Shows one page entry; for Type 3 entries holding an EquipConfig it picks a quality frame and
 * loads a large equipment icon. OnEnable looks up frame sprites k_1 to k_5 under this object's
 * name, and finding k_5 turns on the loc-driven scaling in setBuy. InitLoad resets the load state
 * and, for Type 3, refreshes the frames. Update then retries the icon each frame until it appears
 * or fifty frames have passed, while types 0 to 2 only get the reset.
 */
using UnityEngine;

public class PageItemCs1 : UIBaiscCs {
    public static string NAME = "PageItemCs1";
    public object Data { set; get; }
    public int Type { set; get; }

    /// <summary>
    /// These also remember the last frame sprites InitLoad found, so they are what a later missing
    /// lookup falls back to.
    /// </summary>
    private UISprite k1=new UISprite();
    private UISprite k2 = new UISprite();
    private UISprite k3 = new UISprite();
    private UISprite k4 = new UISprite();

    /// <summary>
    /// showPic stops further icon attempts in Update; count is the number of frames tried, capped
    /// at 50.
    /// </summary>
    private bool showPic;
    private int count = 0;

    //装备大图标查找
    public string icon;
    public int[] group;
    private UISprite k_5, k_4, k_3, k_2, k_1;

    /// <summary>
    /// Set to 1 once k_5 is found; only then does setBuy change the scale.
    /// </summary>
    int oo = 0;
    public int loc = 0;

    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        // GameObject.Find with a path walks the hierarchy by name and only returns active objects.
        // Frames not found stay null and are looked up again on the next enable.
        string k_s = base.name + "/k_1";
        if (k_1 == null) k_1 = FindSprite(k_s);
        k_s = base.name + "/k_2";

        if (k_2 == null) k_2 = FindSprite(k_s);
        k_s = base.name + "/k_3";

        if (k_3 == null) k_3 = FindSprite(k_s);
        k_s = base.name + "/k_4";
        if (k_4 == null) k_4 = FindSprite(k_s);
        k_s = base.name + "/k_5";
        if (k_5 == null) { k_5 = FindSprite(k_s); if (k_5 != null) oo = 1; }

    }

    private static UISprite FindSprite(string path) {
        GameObject go = GameObject.Find(path);
        return go ? go.GetComponent<UISprite>() : null;
    }

    private static void SetFrameActive(UISprite s, bool on) {
        // Unity's implicit bool treats a destroyed or never-attached component as false, so such
        // sprites are left alone.
        if (s && s.gameObject) s.gameObject.SetActive(on);
    }

    public void InitLoad()
    {
        // Clearing showPic and count lets Update try the icon again for up to another fifty
        // frames.
        showPic = false;
        count = 0;
        if(Type == 0) { 

        }else{
            if (Type == 1) { 

            }else{
                if (Type == 2) { 

                }else{
                    if (Type == 3) {
                        // When a frame child is missing, the sprite from the last successful
                        // lookup (or the fresh placeholder) is reused; a placeholder without a
                        // GameObject is skipped by the SetActive calls below.
                        if (!GameObject.Find(base.name + "/k_1"))
                        {
                            k_1 = k1;
                        }
                        else
                        {
                            var k_s = base.name + "/k_1";
                            k_1 = GameObject.Find(k_s).GetComponent<UISprite>();
                            k1 = k_1;
                        }
                        if (!GameObject.Find(base.name + "/k_2"))
                        {
                            k_2 = k2;
                        }
                        else
                        {
                            var k_s = base.name + "/k_2";
                            k_2 = GameObject.Find(k_s).GetComponent<UISprite>();
                            k2 = k_2;            
                        }
                        if (!GameObject.Find(base.name + "/k_3"))
                        {
                            k_3 = k3;
                        }
                        else
                        {
                            var k_s = base.name + "/k_3";
                            k_3 = GameObject.Find(k_s).GetComponent<UISprite>();
                            k3 = k_3;            
                        }
                        if (!GameObject.Find(base.name + "/k_4"))
                        {
                            k_4 = k4;
                        }
                        else
                        {
                            var k_s = base.name + "/k_4";
                            k_4 = GameObject.Find(k_s).GetComponent<UISprite>();
                            k4 = k_4;           
                        }

                        // Exactly one frame is lit by quality: C uses k_1, B k_2, A k_3 and S k_4;
                        // any other quality leaves the frames as they were. Data must be an
                        // EquipConfig here.
                        var temp = (Data as EquipConfig);
                        if (temp.quality == "S")
                        {
                            SetFrameActive(k_1, false);
                            SetFrameActive(k_2, false);
                            SetFrameActive(k_3, false);
                            SetFrameActive(k_4, true);
                        }

                        if (temp.quality == "A")
                        {
                            SetFrameActive(k_1, false);
                            SetFrameActive(k_2, false);
                            SetFrameActive(k_3, true);
                            SetFrameActive(k_4, false);
                        }

                        if (temp.quality == "B")
                        {
                            SetFrameActive(k_1, false);
                            SetFrameActive(k_2, true);
                            SetFrameActive(k_3, false);
                            SetFrameActive(k_4, false);
                        }            

                        if (temp.quality == "C")
                        {
                            SetFrameActive(k_1, true);
                            SetFrameActive(k_2, false);
                            SetFrameActive(k_3, false);
                            SetFrameActive(k_4, false);
                        }
                    }
                }
            }
        }
    }

    public void setBuy() {
        // With k_5 present, loc 0 shows the entry at full scale and any other value shrinks it to
        // 0.01. Update calls this every frame, so a change to loc shows on the next frame.
        if (oo == 1) if (loc == 0) transform.localScale = new Vector3(1, 1, 1); else transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }
    // Update is called once per frame
    void Update() {
        setBuy();

        // Attempts stop once showPic is set, either by a successful load or after 50 frames; other
        // types only count frames.
        if (Data!=null && !showPic)
        {
            if(count >= 50)
            {
                showPic = true;
            }
            else
            {
                //装备大图标
                if (Type == 3)
                {
                    if (count1 >= 20)
                    {
                        showPic = true;
                    }
                    else
                    {

                        // resource_code is parsed as an int and used as the key into
                        // sourceConfigMap. int.Parse throws on a non-numeric code, and the indexer
                        // throws on a missing key.
                        SourceConfig sConfig = CacheManager.sourceConfigMap[int.Parse((Data as EquipConfig).resource_code)];

                        UIAtlas atlas = null;
                        // The icon is only set once UI_2DManagerCs.SP.uiMap has an entry for the
                        // config's IconName. The sprite then takes its atlas from the k_6 child,
                        // its name from sConfig.Icon, and its native pixel size through
                        // MakePixelPerfect.
                        if (UI_2DManagerCs.SP.uiMap.ContainsKey(sConfig.IconName))
                        {
                            k_5.atlas = transform.Find("k_6").GetComponent<UISprite>().atlas;
                            k_5.spriteName = sConfig.Icon;
                            k_5.MakePixelPerfect();
                            showPic = true;
                        }
                    }
                    count1 = 0;
                }
                // Counted whether or not this frame loaded the icon, which is what bounds the
                // retries at fifty.
                count++;
            }
        }
    }

    private int count1 = 0;
}
