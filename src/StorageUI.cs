/*
 * Lists the player's warehouse contents and its capacity in a two-column grid, rebuilt from the
 * shared product cache. Each time the panel is enabled or started, the level label and capacity
 * are refreshed. clearItem then destroys the previously spawned rows, and AddItem clones the
 * storageItem1 template once per product, sorted by descending count. Row spacing comes from the
 * positions of the three template items, measured in Start. The close and upgrade buttons both
 * hide this panel through UI_2DManagerCs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LitJson;

public class StorageUI : UIBaiscCs
{
    public static string NAME = "StorageUI";
    public GameObject btnClose;
    public UILabel labNumber;
    public UILabel labLV;
    public GameObject btnSkills;
    /// <summary>
    /// Layout templates: item1 is cloned for every row, and the offsets from item1 to item2
    /// (horizontal) and to item3 (vertical) set the grid spacing.
    /// </summary>
    public StorageItem storageItem1, storageItem2, storageItem3;
    /// <summary>
    /// Number of products in the last AddItem pass, which is also the length of storageItems.
    /// </summary>
    public int pCount;
    public GameObject scrollView;

    StorageItem[] storageItems;
    private int volume;

    private float flushSecond = -1;
    private bool needPrice = true;   

    /// <summary>
    /// Holds every GameObject cloned by AddItem so that clearItem can destroy them before the next
    /// rebuild.
    /// </summary>
    ArrayList list = new ArrayList();
    /// <summary>
    /// Stays (0,0) until Start measures it, so a grid built before that point stacks every clone at
    /// the origin.
    /// </summary>
    UnityEngine.Vector2 itemDistance = new UnityEngine.Vector2(0, 0);

    // Use this for initialization
    void OnEnable()
    {
        labLV.text = string.Empty + CacheManager.SP.userVo.Storecode;
        // The warehouse level (Storecode) keys into warehouseConfigMap to get the capacity, which
        // each row also receives in UpdateItemValues.
        this.volume = CacheManager.warehouseConfigMap[CacheManager.SP.userVo.Storecode].Volume;
        labNumber.text = string.Empty + this.volume;
        // The old rows must be destroyed first; otherwise each enable would add a second set of
        // clones on top of the first.
        this.clearItem();
        this.AddItem();
    }

    /// <summary>
    /// On first activation OnEnable runs before Start, so Start repeats the same refresh after
    /// itemDistance has been measured.
    /// </summary>
    void Start()
    {
        UIEventListener btnClick = UIEventListener.Get(btnClose.gameObject);
        btnClick.onClick = OnClickSelectCard;
        btnClick = UIEventListener.Get(btnSkills.gameObject);
        btnClick.onClick = OnClickSelectCard;

        //计算item在scrollView中的水平和垂直距离
        this.itemDistance.x = storageItem2.transform.localPosition.x - storageItem1.transform.localPosition.x;
        this.itemDistance.y = storageItem3.transform.localPosition.y - storageItem1.transform.localPosition.y;

        labLV.text = string.Empty + CacheManager.SP.userVo.Storecode;
        this.volume = CacheManager.warehouseConfigMap[CacheManager.SP.userVo.Storecode].Volume;
        labNumber.text = string.Empty + this.volume;
        this.clearItem();
        this.AddItem();
    }

    public void clearItem()
    {
        if (this.list != null)
        {
            for (int i = 0; i < this.list.Count; i++)
            {
                Destroy((GameObject)this.list[i]);
            }
            this.list.Clear();
        }
    }

    public void AddItem()
    {
        //取出共享缓存中的进度对象
        Dictionary<int, ProductVo> poProductManager = CacheManager.SP.worldVo.productMap;
        this.pCount = poProductManager.Count;
        //根据行列 进行存储
        this.storageItems = new StorageItem[this.pCount];
        int index = 0;
        // Products are ordered so that the largest stock comes first; for counts 5, 40 and 12 the
        // order is 40, 12, 5. The copy is only used for its key order, and the values are read
        // from poProductManager.
        Dictionary<int, ProductVo> tempDic = poProductManager.OrderByDescending(temp => temp.Value.Count).ToDictionary(k => k.Key, v => v.Value);
        //遍历所有进度对象
        foreach (int progress in tempDic.Keys)
        {
            //取出进度对象
            ProductVo item = poProductManager[progress];
            GameObject tempItem = (GameObject)GameObject.Instantiate(storageItem1.gameObject);
            this.list.Add(tempItem);
            tempItem.transform.parent = scrollView.transform;
            tempItem.name = tempItem.name + "_" + index;
            tempItem.transform.localScale = new Vector3(1, 1, 1);
            // Grid rule: even indexes start a new row at x=0, one itemDistance.y below the item
            // two slots back, and odd indexes sit one itemDistance.x right of the previous item.
            // With dx=200 and dy=-150, the indexes 1, 2 and 3 land at (200,0), (0,-150) and
            // (200,-150).
            if (index == 0)
            {
                tempItem.transform.localPosition = new Vector3(0, 0, 0);
            }
            else if (index != 0 && index % 2 == 0)
            {
                tempItem.transform.localPosition = new Vector3(0, this.storageItems[index - 2].transform.localPosition.y + this.itemDistance.y, 0);
            }
            else
            {
                tempItem.transform.localPosition = new Vector3(this.storageItems[index - 1].transform.localPosition.x + this.itemDistance.x, this.storageItems[index - 1].transform.localPosition.y, 0);
            }
            StorageItem nowItem = tempItem.GetComponent<StorageItem>();
            this.storageItems[index] = nowItem;
            this.storageItems[index].UpdateItemValues(item.Config.Name, item.Count, item.Config.Base_price, item.Code, this.volume);
            // The template may be inactive, so every clone is switched on explicitly.
            this.storageItems[index].gameObject.SetActive(true);
            index++;
        }
    }

    private void OnClickSelectCard(GameObject obj)
    {
        if (btnClose.gameObject == obj)
        {
            Debug.Log("dev:关闭仓库");
            UI_2DManagerCs.SP.HidenUIByName2(NAME);
        }
        else if (btnSkills.gameObject == obj)
        {
            Debug.Log("dev:升级仓库");
            UI_2DManagerCs.SP.HidenUIByName2(NAME);
            // The upgrade button hides the warehouse panel, then creates a TalentTreePro instance;
            // this class keeps no reference to it.
            TalentTreePro treep = new TalentTreePro();
        }
    }
}
