/*
 * Animates a fill level: the Foreground sprite slides vertically between start_hight and
 * start_hight + hight while the Background sprite fades in or out. StartIni sets the target level
 * from an index and picks the direction. A type of 0–2 chooses matching sprites, raises the level
 * through setFps and fades the Background in, while type -1 uses setFps1 and fades it out. Update
 * applies one motion step and one alpha step per frame once the child sprites have been found.
 */
using UnityEngine;

public class WaterUp : MonoBehaviour
{
    public UISprite trans;
    public UISprite hand;
    public UISprite DNA;
    /// <summary>
    /// hight_index is the level last reached and now_index the requested level, both in fractions
    /// of the range; target_hight is the y position for now_index.
    /// </summary>
    float hight_index = 0f, target_hight = 0f, now_index = 0f;
    int inited = 0;
    /// <summary>
    /// When 1, Update runs setFps1 instead of setFps.
    /// </summary>
    public int anoFPS = 0;//0 to 1 ,else 1 to 0
    int animationType = 0;//0 out , else in
    /// <summary>
    /// Set to 1 by StartIni for a rising move; setFps only acts while it is 1 and clears it on
    /// arrival.
    /// </summary>
    int k = 0;
    float hight = 215f;
    float start_hight = -355f;

    void Start()
    {

    }

    void OnEnable()
    {
        Ini();
    }

    void Ini()
    {
        // Runs the child lookup once, whichever of OnEnable or StartIni comes first, and starts
        // the level at the bottom with blank sprites.
        if (inited == 0)
        {
            FindIni();
            inited = 1;
            hight_index = 0;
            setSprite(-1);
        }
    }

    void FindIni()
    {
        trans = this.transform.Find("Foreground").GetComponent<UISprite>();
        trans.transform.localPosition = new Vector3(0, start_hight, 0);
        hand = this.transform.Find("Foreground/Sprite").GetComponent<UISprite>();
        DNA = this.transform.Find("Background").GetComponent<UISprite>();
        DNA.spriteName = "none";
    }

    void setSprite(int n = -1)
    {
        switch (n)
        {
            case -1:
                trans.spriteName = "none";
                hand.spriteName = "none";
                break;
            case 0:
                trans.spriteName = "DNA_01__0003_g_front";
                hand.spriteName = "DNA_01__0002_g_back";
                break;
            case 1:
                trans.spriteName = "DNA_01__0005_b_front";
                hand.spriteName = "DNA_01__0004_b_back";
                break;
            case 2:
                trans.spriteName = "DNA_01__0006_p_front";
                hand.spriteName = "DNA_01__0007_p_back";
                break;
        }
    }

    public void StartIni(int i,int type = -1)
    {
        Ini();
        if(type != -1)
        {
            setSprite(type);
        }
        if (type == -1)
        {
            anoFPS = 1;
            k = 0;
        }
        else
        {
            anoFPS = 0;
            k = 1;
        }

        if(type != -1)
        {
            setDna(type);
            animationType = 0;
        }
        else
        {
            animationType = 1;
        }
        // For example, i = 5 gives now_index 0.5 and target_hight -355 + 0.5 × 215 = -247.5.
        now_index = i * 0.1f;
        target_hight = start_hight + now_index * hight;
    }

    void setDna(int n = -1)
    {
        // Resetting alpha to 0 makes each new label fade in from invisible.
        DNA.alpha  = 0;
        switch (n)
        {
            case -1:
                DNA.spriteName = "none";
                break;
            case 0:
                DNA.spriteName = "DNA_01_002";//绿色字
                break;
            case 1:
                DNA.spriteName = "DNA_01_004";//蓝色字
                break;
            case 2:
                DNA.spriteName = "DNA_01_003";//紫色字
                break;
        }
    }

    void setALPHA()
    {
        if (DNA.alpha < 1)
        {
            // Takes about 25 frames from 0 to 1; the 0.05 snap lands alpha on exactly 1 instead of
            // a value just short of it.
            DNA.alpha += 0.04f;
            if (Mathf.Abs(DNA.alpha - 1) < 0.05f)
            {
                DNA.alpha =1;
            }
        }
    }

    void setALPHA1()
    {
        if (DNA.alpha > 0)
        {
            DNA.alpha -= 0.04f;
            if (Mathf.Abs(DNA.alpha) < 0.05f)
            {
                DNA.alpha = 0;
            }
        }
    }

    void setFps()
    {
        if (k == 1)
        {
            // A requested level at or below the last one reached is applied at once; only a higher
            // level is animated.
            if (now_index <= hight_index)
            {
                Vector3 temp = new Vector3(0, target_hight, 0);
                trans.transform.localPosition = temp;
                hight_index = now_index;
                k = 0;
            }
            else if (now_index > hight_index)
            {
                Vector3 temp = trans.transform.localPosition;
                if (temp.y < target_hight)
                {
                    // Rises 3 units per frame and snaps once within 3.5, so the last step never
                    // passes the target.
                    if (target_hight - temp.y <= 3.5f)
                    {
                        trans.transform.localPosition = new Vector3(0, target_hight, 0);
                        k = 0;
                        hight_index = now_index;
                    }
                    else
                    {
                        temp.y += 3f;
                        trans.transform.localPosition = temp;
                    }
                }
                else
                {
                    // If the sprite is already at or above the target, it is put back on the last
                    // reached level and hight_index is kept.
                    k = 0;
                    trans.transform.localPosition = new Vector3(0, start_hight + hight_index * hight, 0);
                }

            }
        }
    }


    void setFps1()
    {
        // Acts only when the requested level is not above the last one; otherwise anoFPS stays 1
        // and nothing moves.
        if (now_index <= hight_index)
        {
            Vector3 temp = trans.transform.localPosition;
            if (temp.y > target_hight)
            {
                // Falls 5 units per frame and snaps within 5.5, mirroring the rise in setFps.
                if (temp.y - target_hight <= 5.5f)
                {
                    trans.transform.localPosition = new Vector3(0, target_hight);
                    anoFPS = 0;
                    hight_index = now_index;
                }
                else
                {
                    temp.y -= 5;
                    trans.transform.localPosition = temp;
                }
            }
            else
            {
                trans.transform.localPosition = new Vector3(0, target_hight);
                anoFPS = 0;
                hight_index = now_index;
            }
        }
    }

    void Update()
    {
        if (inited == 1)
        {
            if (anoFPS == 1)
            {
                setFps1();
            }
            else
            {
                setFps();
            }

            if (animationType == 0)
            {
                setALPHA();
            }
            else//!=0
            {
                setALPHA1();
            }
        }
    }
}
