/*
 * Runs an intro screen while the object is enabled. The dialog camera is switched on, every camera
 * in OtherCams is switched off and the LoadSmall collider is disabled. A language-specific story
 * label is filled at once and revealed after 1.5 s. A coroutine polls for a sibling
 * "Login_UI(Clone)" and squashes its scale. The Go button appears after 3 s if "chapterBefore" is
 * saved, or when setEnd is called. Clicking Go reverses the camera switch, destroys back and pare,
 * and re-enables the LoadSmall collider.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class ACamC : MonoBehaviour {
    public List<Camera> OtherCams;
    public Camera DialogCam;
    public UILabel detail;
    public UILabel detailEn;
    public Transform pare;
    public GameObject back;
    public GameObject Gobtn;
    public GameObject LoadSmall;
    public LoginCs Login;
    void OnEnable(){
        DialogCam.enabled=true;
        // Keeps LoadSmall from taking clicks while the intro is up; OnClik turns the collider back
        // on.
        LoadSmall.GetComponent<BoxCollider>().enabled=false;
        SetOtherCams();
        setlogin();
        // Plain assignment replaces any earlier handler, so enabling the object again does not
        // stack click callbacks.
        UIEventListener.Get(Gobtn).onClick = OnClik;
    }
    void SetOtherCams(bool en=false){
        foreach(Camera c in OtherCams){
            c.enabled=en;
        }
        StartCoroutine(SetloginUIbtnState(en));
    }
    /// <summary>
    /// Waits 0.1 s, then acts on whether Login is already set, not on en. When Login is null, it
    /// re-checks the parent every 0.1 s until "Login_UI(Clone)" exists. It then caches that object
    /// and flattens it to (0.1, 0.01, 0.1). When Login is already cached, as on the call from
    /// end(), it restores the scale to one.
    /// </summary>
    IEnumerator SetloginUIbtnState(bool en){

        yield return new WaitForSeconds(0.1f);
        while(true){
            if(Login==null){
                if(transform.parent.Find("Login_UI(Clone)")!=null){
                    Login=transform.parent.Find("Login_UI(Clone)").GetComponent<LoginCs>();
                    Login.transform.localScale=new Vector3(0.1f,0.01f,0.1f);
                    break;  
                }
            }else{
                Login.transform.localScale=Vector3.one;
                break;  
            }
          
            yield return new WaitForSeconds(0.1f);
        }
     
    }
    IEnumerator BtnSet(){
        yield return new WaitForSeconds(3.0f);
        // The button appears after the delay only if the chapter was finished in an earlier run;
        // otherwise it waits for setEnd.
        if(PlayerPrefs.HasKey("chapterBefore")){
            Gobtn.SetActive(true);   
        }
    
    }
    void setlogin(){
        int ty=FontManager.SP.nowLanguageType;
        // Type 2 fills and later shows detail, and any other type uses detailEn. getLocalStr
        // returns empty for types other than 2 and 3, so detailEn is then blank.
        if(ty==2){
            detail.text=getLocalStr(ty);   
        }else{
            detailEn.text=getLocalStr(ty);   
        }
        StartCoroutine(setAct(ty));
        StartCoroutine(BtnSet());
    }
    IEnumerator setAct(int ty){
        yield return new WaitForSeconds(1.5f);   
        if(ty==2){
            detail.gameObject.SetActive(true);   
        }else{
            detailEn.gameObject.SetActive(true);   
        }
    }
    string getLocalStr(int type){
        string str=string.Empty;
        switch(type){
            case 2:{
            str="△在浩瀚的银河中孕育了无数种不同类型的文明.\n有些文明与他人携手走向繁荣,有些文明则以毁灭他人为乐.\n蜥蜴人毫无疑问就是文明的破坏者,由他们发起的星际战争已经持续了20年,而现在依然没有结束的迹象.\n你作为军官候补登上REX号驱逐舰已经有十三天了,这一天发生的事改变了整个银河系.当REX号突然遭到蜥蜴人袭击的时候.\n舰长塞勒果断下令进行跃迁.然而周围的异常重力环境导致了跃迁的部分失败,REX号坠落了.\n令人惊异的是,REX号坠落的地点是一亿四千万年前的地球——恐龙的乐园!\n然而蜥蜴人们也尾随REX号而至.虽然蜥蜴人的飞船也遭受了重创,但他们很快就利用洗脑的恐龙发起了攻击.\n为了抵御蜥蜴人的进攻,REX号不得不通过心灵感应发动恐龙来帮助自己.\n在一波攻势之后,塞勒船长身受重伤.\n现在能领导我们REX号的只有你!\n\n副官LUCY会辅佐你的.......";
            }
                break;
            case 3:{
                str="The Mother Universe gave birth to a myriad of different types of civilizations in the vastness of the galaxy.\nSome worked together toward civilization and prosperity, while others waged war and destruction of others \nfor personal gain or entertainment.Lizard Men are the destroyers of civilizations, most merciless of all no doubt, \nand the galaxy conflict initiated by them has been going on for 20 years, with no end in sight.Two weeks ago you were \nmade the new first officer aboard the Alliance destroyer Rex, but today, events unfolded which would change\nthe entire Milky Way.Destroyer Rex was suddenly attacked by Lizard men spaceships, and captain Syler\nordered faster-than-light travel in order to retreat and regroup on Earth.However,\na strange gravitational anomaly led to course plot failure, and Rex has lost control during the 4th dimension travel\nThe unexplained anomaly has sent you and your crew traveling not only though space, but through time itself,\none hundred and forty million years back in time, crashing to Earth - a dinosaur paradise!However,\nthe Lizard men forces in pursuit also followed your ship!Although the Lizard men spacecraft suffered heavy losses,\ntheir numbers are great and they use future technology to brainwash dinosaurs to attack your positions.\nn order to resist the attack of the lizards, Rex connects with dinosaurs telepathically to undo the brainwash,\n and help them defend themselves and the ship.After the first wave of Lizard men attacks was fended off,\ncaptain Syler was seriously injured, and the command over Rex has been given to you!\nAssistant Lucy is going to guide you from this point on...\n";
            }
                break;
        }
        return str;
    }
    /// <summary>
    /// Shows Go immediately and saves the key that makes BtnSet show it after 3 s on later enables.
    /// </summary>
    public void setEnd(){
        Gobtn.SetActive(true);
        PlayerPrefs.SetString("chapterBefore","done");
    }
    void OnClik(GameObject obj){
        end();
        LoadSmall.GetComponent<BoxCollider>().enabled=true;
    }
    /// <summary>
    /// Other cameras come back first, starting the coroutine that restores Login's scale. The
    /// dialog camera and its UICamera are then turned off. DestroyImmediate removes back and pare
    /// at once instead of at frame end.
    /// </summary>
    void end(){
        SetOtherCams(true);
        DialogCam.enabled=false;
        DialogCam.GetComponent<UICamera>().enabled=false;
        DestroyImmediate(back);
        DestroyImmediate(pare.gameObject);

    }
	// Update is called once per frame
	void Update () {
	
	}
}
