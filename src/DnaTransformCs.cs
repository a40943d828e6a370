/*
 * Shows the four DNA counts and the gold total. Each convert button is enabled only when its DNA
 * type holds at least 1000. A click posts a ProduceAction.convert request carrying ucode and the
 * button index as type. The server result reaches recall, which shows the amount gained and lights
 * stars up to the result level. Guide step 15 first points at the first convert button, and after
 * a result it points at the DNA book's close button.
 */
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// DNA转换页：消耗1000个低级DNA转换为高一级DNA
/// </summary>
public class DnaTransformCs : MonoBehaviour
{
    public UILabel[] dnaLabels = new UILabel[4];
    public UILabel money;
    //转换按钮，下标为转换的DNA类型
    public UIButton[] convertBtns = new UIButton[3];
    public GameObject resultPanel;
    public UILabel resultLabel;
    //转换结果等级（0..2）
    public UISprite[] levelStars = new UISprite[3];

    void Start()
    {
        for (int i = 0; i < convertBtns.Length; i++)
        {
            UIEventListener.Get(convertBtns[i].gameObject).onClick = OnClik;
        }
    }

    void OnEnable()
    {
        resultPanel.SetActive(false);
        setDnaValue();
        setPeronInfo();
        //引导15：指向第一个转换按钮
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 15)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 3;
            NewbieGuideManager.Instance.SetTouchArea(convertBtns[0].transform.position, new Vector2(200, 100), NewbieGuideManager.PostionType.UIPosition, true);
        }
    }

    public void setDnaValue()
    {
        for (int i = 0; i < dnaLabels.Length && i < CacheManager.SP.dnaNums.Count; i++)
        {
            // Labels are filled in reverse order: with four counts, dnaNums[0] goes to
            // dnaLabels[3] and dnaNums[3] goes to dnaLabels[0].
            dnaLabels[3 - i].text = string.Format("{0:N0}", CacheManager.SP.dnaNums[i]);
        }
        for (int i = 0; i < convertBtns.Length && i < CacheManager.SP.dnaNums.Count; i++)
        {
            // Button i converts dnaNums[i], so with three buttons only the first three DNA types
            // can be converted. A count of 999 leaves the button disabled.
            convertBtns[i].isEnabled = CacheManager.SP.dnaNums[i] >= 1000;
        }
    }

    public void setPeronInfo()
    {
        money.text = ConvertGoldLabel.GetConvertedGoldStr(CacheManager.SP.userVo.Gold);
    }

    /// <summary>
    /// 转换结果：level为结果等级，result为得到的数量（小于等于0关闭结果面板）
    /// </summary>
    public void recall(int level, int type, int result)
    {
        if (result <= 0)
        {
            resultPanel.SetActive(false);
            return;
        }
        resultPanel.SetActive(true);
        resultLabel.text = "+" + string.Format("{0:N0}", result);
        for (int i = 0; i < levelStars.Length; i++)
        {
            // Stars 0 through level are shown. Level 1 shows stars 0 and 1 and hides star 2, and a
            // negative level hides every star.
            levelStars[i].gameObject.SetActive(i <= level);
        }
        //引导15：转换完成，指向实验室的关闭按钮
        if (NewbieGuideManager.Instance.isGuide && NewbieGuideManager.Instance.newbieGuideID == 15)
        {
            NewbieGuideManager.Instance.nowGuide.clickNo = 4;
            NewbieGuideManager.Instance.SetTouchArea((GameAppCs.SP.Ui2dManager.getUICs(DNABook.NAME) as DNABook).close.transform.position, new Vector2(108, 108), NewbieGuideManager.PostionType.UIPosition);
        }
    }

    private void OnClik(GameObject obj)
    {
        for (int i = 0; i < convertBtns.Length; i++)
        {
            if (obj == convertBtns[i].gameObject)
            {
                StringBuilder sb = new StringBuilder();
                JsonWriter writer = new JsonWriter(sb);
                writer.WriteObjectStart();
                writer.WritePropertyName("ucode");
                writer.Write(CacheManager.SP.userVo.ucode);
                writer.WritePropertyName("type");
                // The type is sent as a JSON string such as "0", not as a number.
                writer.Write(i + "");
                writer.WriteObjectEnd();
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "ProduceAction.convert", sb.ToString(), true, false, string.Empty);
            }
        }
    }
}
