/*
 * Drives an orthographic 2D camera that pans by dragging, keeps gliding after a flick, zooms with
 * the scroll wheel or a two-finger pinch, and turns short taps into clicks on UI, bubbles or map
 * objects. Each frame Update first recomputes the pan limits in scopeSet. Then checkMapMove
 * handles mouse dragging and release, Moveing applies inertia, DoCameraSize applies zoom, and
 * checkhit runs HitAction to update the state flag that gates dragging on later frames. The fields
 * vec, ratio, state and mul carry motion and mode between these steps. The camera logic is skipped
 * until FindIni or the inspector has supplied scen, downleft and topright.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Camera2DCs : MonoBehaviour
{
    public Camera camer;
    public GameObject scen;
    public Transform downleft;
    public Transform topright;
    /// <summary>
    /// Offset in world units from scen's position to the point grabbed on mouse down, with z
    /// dropped, so the grabbed point can be kept under the cursor while dragging.
    /// </summary>
    private Vector3 needplus3 = new Vector3(0, 0, 0);
    private int a = 0;
    /// <summary>
    /// Gates dragging, inertia and zoom. SetCameraInfo clears it, and so does HitAction when a
    /// press lands on the protocol, guide or UI layers. Presses on bubbles or the map set it again,
    /// as do scrolling, pinching, OnEnable and ChangeState.
    /// </summary>
    private bool state = true;
    /// <summary>
    /// While true, SetMess ignores taps; MaskUI raises it for half a second.
    /// </summary>
    public bool ishitUI = false;
    /// <summary>
    /// tar is the world position scen's origin would need to be under the cursor, tar1 is the
    /// camera position that achieves it, and org1 is the camera position before this frame's drag
    /// step.
    /// </summary>
    private Vector3 tar = new Vector3(0, 0, 0);
    private Vector3 tar1 = new Vector3(0, 0, 0);
    private Vector3 org1 = new Vector3(0, 0, 0);
    /// <summary>
    /// World corners of the current view at the near clip plane, refreshed by scopeSet.
    /// </summary>
    private Vector3 downL;
    private Vector3 topR;
    private Vector3 nowPos;
    /// <summary>
    /// Cached zoom level; DoCameraSize edits it and writes it to the camera only while it lies
    /// between minScaleSize and maxScaleSize.
    /// </summary>
    private float orthograghicSize = 10.0f;
    private float scaleSpeed = 5.0f;
    private float maxScaleSize = 12.0f;
    private float minScaleSize = 4.0f;
    /// <summary>
    /// Inertia velocity in world units per frame, added to the camera position by Moveing while
    /// isdamp is true.
    /// </summary>
    public Vector3 vec = new Vector3();
    /// <summary>
    /// Per-frame slowdown for each axis of vec, reset every frame to a 35th of vec's length at the
    /// end of checkMapMove.
    /// </summary>
    private float ratio = 0.0005f;
    public Transform planet;
    public Transform moutain_main;
    public Transform moutain_crowed;
    public Transform indexpos;
    private Vector2 m_screenpos = new Vector2();
    private Vector2 e_screenpos = new Vector2();
    /// <summary>
    /// Touch mode: 0 after a single touch begins, 1 while a pinch moves, 2 while two or more
    /// fingers rest; mouse dragging is skipped unless it is 0.
    /// </summary>
    private int mul = 0;
    /// <summary>
    /// Allowed camera x and y range that keeps the view edges between downleft and topright;
    /// computed by scopeSet.
    /// </summary>
    private float lx;
    private float ly;
    private float rx;
    private float ry;
    /// <summary>
    /// Set when this frame changed the zoom, so DoCameraSize re-applies size, limits and clamping
    /// once.
    /// </summary>
    private bool iscale = false;
    /// <summary>
    /// Finger spacing in pixels on the previous pinch frame and on the current one.
    /// </summary>
    private float lastDist;
    private float curDist;
    private Vector2 dampVec;
    /// <summary>
    /// True while a released drag is still gliding.
    /// </summary>
    private bool isdamp;
    /// <summary>
    /// Raw "Mouse X" and "Mouse Y" axis values from the last drag frame, used to size a short
    /// flick.
    /// </summary>
    float vx;
    float vy;
    /// <summary>
    /// Seconds the mouse has been held during the current drag.
    /// </summary>
    float timedeltaPlus = 0;
    /// <summary>
    /// Value that ChangeState copies into state after the delay given to SetCameraMove.
    /// </summary>
    bool stateTemp;

    /// <summary>
    /// Re-enables dragging each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        state = true;
        a = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Positions the camera for the current game state before any input is read.
        SetCameraInfo();
        Input.multiTouchEnabled = true;
    }
    /// <summary>
    /// Preset camera positions and sizes per game state, read by SetCameraInfo.
    /// </summary>
    private static Vector3 worldPosition = new Vector3(28.7f, 21, -10);
    private static Vector3 battlePosition = new Vector3(0, 0, -10);
    private static Vector3 formationPosition = new Vector3(0, 0, -10);
    private static Vector3 orgcamePos = new Vector3(0, 0, -10);
    private static Vector3 worldFriendPosition = new Vector3(15.65f, 33, -10);
    private static float battleSize = 6.5f;
    private static float formationSize = 7;
    private static float MidSize = 8.0f;
    /// <summary>
    /// Places the camera and sets its zoom for the current game state, or the formation view when
    /// st is false. Game states without a branch here keep the previous nowPos and size. Every path
    /// clears pending inertia and sets state to false, so dragging stays off until a press on a
    /// bubble or the map, a zoom gesture or ChangeState turns it back on.
    /// </summary>
    public void SetCameraInfo(bool st = true)
    {
        if (st == false)
        {
            nowPos = formationPosition;
            orthograghicSize = 7.6f;
        }
        else
        {
            if (GameAppCs.SP.State == EGameState.LoginGame)
            {
                nowPos = orgcamePos;
                orthograghicSize = 7.6f;
            }
            else
            {
                if (GameAppCs.SP.State == EGameState.InFight)
                {
                    nowPos = battlePosition;
                    orthograghicSize = battleSize;
                }
                else if (GameAppCs.SP.State == EGameState.InWorld)
                {
                    nowPos = worldPosition;
                    orthograghicSize = MidSize;
                    // A non-zero y picks another world position for values 1 and 2. It is then
                    // reset to 0, so the choice applies to this call only.
                    if (FriendManager.SP.FriendTypeVec.y != 0)
                    {
                        if (FriendManager.SP.FriendTypeVec.y == 1) //友盟search
                        {
                            nowPos = worldFriendPosition;
                        }
                        if (FriendManager.SP.FriendTypeVec.y == 2) //友盟我的令牌王国
                        {
                            nowPos = new Vector3(32.18f, 15, -10);
                        }
                        FriendManager.SP.FriendTypeVec.y = 0;
                    }

                }
                else if (GameAppCs.SP.State == EGameState.InFormation)
                {
                    nowPos = formationPosition;
                    orthograghicSize = formationSize;
                }
            }

        }
        gameObject.transform.position = nowPos;
        // If camer was not assigned, the Camera on this object is used, since its size is written
        // below.
        if (camer == null)
        {
            camer = gameObject.GetComponent<Camera>();
        }
        vec = Vector3.zero;
        vx = 0;
        vy = 0;
        needplus3 = Vector3.zero;
        camer.orthographicSize = orthograghicSize;
        state = false;
    }
    /// <summary>
    /// Jumps the camera to a preset spot named by str; some presets also set the camera size. An
    /// unknown or empty name leaves nowPos as it was and re-applies it.
    /// </summary>
    public void setFunctionPos(string str = "")
    {
        if (str == "ProducePos2")
        {
            nowPos = new Vector3(40.0f, 18.7f, -10);
            camer.orthographicSize = 5.8f;
        }
        if (str == "ProducePos13")
        {
            nowPos = new Vector3(20.0f, 22.0f, -10);
            camer.orthographicSize = 7.0f;
        }
        if (str == "ProducePos14")
        {
            nowPos = new Vector3(17.7f, 8.0f, -10);
        }
        if (str == "ProducePos15")
        {
            nowPos = new Vector3(15.2f, 28.1f, -10);
        }
        if (str == "tradePos")
        {
            nowPos = new Vector3(15, 19, -10);
        }
        gameObject.transform.position = nowPos;
    }

    //寻找
    public void FindIni()
    {
        if (GameObject.Find("SkyScene") != null)
        {
            GameObject tempGO = GameObject.Find("SkyScene");
            planet = tempGO.transform.Find("Scen/planet").GetComponent<Transform>();
            moutain_main = tempGO.transform.Find("Scen/mouatain").GetComponent<Transform>();
            moutain_crowed = tempGO.transform.Find("Scen/mouatain_02").GetComponent<Transform>();
            indexpos = tempGO.transform.Find("Index").GetComponent<Transform>();
            scen = GameObject.Find("GameObject");
            downleft = GameObject.Find("GameObject/downleft").GetComponent<Transform>();
            topright = GameObject.Find("GameObject/topright").GetComponent<Transform>();
        }
    }

    /// <summary>
    /// 防止和ugui 点击冲突
    /// </summary>
    public void MaskUI()
    {
        ishitUI = true;
        StartCoroutine(backhitUI());
    }

    IEnumerator backhitUI()
    {
        yield return new WaitForSeconds(0.5f);
        ishitUI = false;
    }
    /// <summary>
    /// Handles a completed tap. It raycasts from the mouse position through the protocol, guide,
    /// NGUI, bubble and 3D map cameras in that order and acts only on the first that hits. The NGUI
    /// ray is limited to layers 10 to 12 within 1000 units, and the bubble ray to layer 14 within
    /// 600 units. Afterwards all inertia is cleared.
    /// </summary>
    private void SetMess()
    {
        if (ishitUI)
        {
            return;
        }
        bool istt = false;
        Ray ray = GameAppCs.SP.NGUICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        int backUIMask = (1 << 10) | (1 << 11) | (1 << 12);
        if (!istt)
        {
            ray = GameAppCs.SP.protocolCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                istt = true;
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.leadCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log("点击的新手引导======" + hit.transform.name);
                istt = true;
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.NGUICamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000, backUIMask))
            {
                Debug.Log("点击的UI======" + hit.transform.name);
                if (hit.transform.name == "Texture2")
                {
                    Debug.Log("点中了新手引导，进行下一步引导……");
                }
                istt = true;
            }
            // Reached whenever the protocol and guide rays miss, whether or not the UI ray hits,
            // so dragging is re-enabled.
            state = true;
        }

        if (!istt)
        {
            ray = GameAppCs.SP.bubbleCamera.ScreenPointToRay(Input.mousePosition);
            int bubbleType = 1 << 14;
            if (Physics.Raycast(ray, out hit, 600, bubbleType))
            {
                istt = true;
                Debug.Log("点到了贸易或生产泡泡           " + hit.transform);
                // Bubble handlers are chosen by object name, so a hit object whose name is not
                // listed here does nothing.
                switch (hit.transform.name)
                {
                    case "BubbleGoods(Clone)":
                        hit.transform.GetComponent<BubbleGoods>().OpenBuild();
                        break;
                    case "BubbleLV(Clone)":
                        hit.transform.GetComponent<BubbleLV>().OpenBuild();
                        break;
                    case "BubbleSleep(Clone)":
                        hit.transform.GetComponent<BubbleSleep>().OpenBuild();
                        break;
                    case "BubbleMoney(Clone)":
                        hit.transform.GetComponent<BubbleMoney>().OpenBuild();
                        break;
                    case "BubbleTime(Clone)":
                        hit.transform.GetComponent<BubbleTime>().OpenBuild();
                        break;
                    case "worldBubble":
                        hit.transform.GetComponent<BubbleTerr>().response();
                        break;
                    case "friendBubble":
                        hit.transform.GetComponent<BubbleTerr>().response();
                        break;
                    case "taskPop":
                        hit.transform.GetComponent<TaskPop>().addTask();
                        break;
                    case "taskPopCreateEvalue":
                        hit.transform.GetComponent<TaskPop>().addTask();
                        break;
                }
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.CameraFor3D.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log("点击的地图======" + hit.transform.name);

                // A map object can carry both an ad and a listener, and both react. The listener
                // may sit on the hit object or on its direct parent.
                if (hit.transform.GetComponent<AdManager>() != null)
                {
                    hit.transform.GetComponent<AdManager>().ShowAd();
                }

                if (hit.transform.GetComponent<CListener>() != null)
                {
                    hit.transform.SendMessage("OnMouseUpTemp");
                }
                else if (hit.transform.parent != null && hit.transform.parent.GetComponent<CListener>() != null)
                {
                    hit.transform.parent.SendMessage("OnMouseUpTemp");
                }
            }
        }
        vec = Vector3.zero;
        vx = 0;
        vy = 0;
    }
    /// <summary>
    /// Runs while the mouse is held and when a touch begins. It uses the same raycast order as
    /// SetMess but only decides whether dragging is allowed: hits on the protocol, guide or UI
    /// layers turn it off, and presses reaching the bubble or map step turn it on. Presses that
    /// reach the UI step and miss it also hide the FactoryAccu panel.
    /// </summary>
    private void HitAction()
    {
        bool istt = false;
        Ray ray = GameAppCs.SP.NGUICamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        int backUIMask = (1 << 10) | (1 << 11) | (1 << 12);
        if (!istt)
        {
            ray = GameAppCs.SP.protocolCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                istt = true;
                state = false;
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.leadCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                Debug.Log("点击的新手引导======" + hit.transform.name);
                istt = true;
                state = false;
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.NGUICamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 1000, backUIMask))
            {
                state = false;
                Debug.Log("点击的UI======" + hit.transform.name);
                if (hit.transform.name == "Texture2")
                {
                    Debug.Log("点中了新手引导，进行下一步引导……");
                }
                istt = true;
            }
            else
            {
                UI_2DManagerCs.SP.HidenUIByName2(FactoryAccu.NAME);
            }
        }

        if (!istt)
        {
            ray = GameAppCs.SP.bubbleCamera.ScreenPointToRay(Input.mousePosition);
            int bubbleType = 1 << 14;
            if (Physics.Raycast(ray, out hit, 600, bubbleType))
            {
                state = true;
                istt = true;
            }
            UI_2DManagerCs.SP.HidenUIByName2(FactoryAccu.NAME);
        }

        if (!istt)
        {
            ray = GameAppCs.SP.CameraFor3D.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
            }
            // The map hit is not used; any press reaching this step enables dragging.
            state = true;
            UI_2DManagerCs.SP.HidenUIByName2(FactoryAccu.NAME);
        }
    }

    /// <summary>
    /// Derives the pan limits from the view size. topR minus the camera position is half the view's
    /// width and height, so lx = downleft.x + half width and rx = topright.x − half width. Example:
    /// markers at x 0 and 50 with a half width of 14 give a camera x range of 14 to 36. It must run
    /// again after any zoom change.
    /// </summary>
    private void scopeSet()
    {
        downL = camer.ScreenToWorldPoint(new Vector3(0, 0, camer.nearClipPlane));
        topR = camer.ScreenToWorldPoint(new Vector3(camer.pixelWidth, camer.pixelHeight, camer.nearClipPlane));
        lx = downleft.position.x + topR.x - transform.position.x;
        ly = downleft.position.y + topR.y - transform.position.y;
        rx = topright.position.x - (topR.x - transform.position.x);
        ry = topright.position.y - (topR.y - transform.position.y);

    }

    /// <summary>
    /// Sets state to bol after delay seconds through Invoke. A second call before the first fires
    /// overwrites stateTemp, so both pending invocations apply the latest value.
    /// </summary>
    public void SetCameraMove(bool bol, float delay)
    {
        stateTemp = bol;
        Invoke("ChangeState", delay);
    }
    public void ChangeState()
    {
        state = stateTemp;
        vec = Vector3.zero;
        vx = 0;
        vy = 0;
    }
    // Update is called once per frame
    void Update()
    {
        // scen and the two bound markers must exist before limits can be computed.
        if (scen != null && downleft != null && topright != null)
        {
            scopeSet();
            checkMapMove();
            // During the newbie guide, inertia and zoom are frozen; checkhit still runs, so
            // presses keep updating state.
            if (state && !NewbieGuideManager.Instance.isGuide)
            {
                if (isdamp)
                {
                    Moveing();
                }
                DoCameraSize();
            }
            checkhit();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            // The Android back key opens a quit prompt. This happens only outside the login scene,
            // when no task guide is needed, and when the login progress view exists but is hidden.
            if (Input.GetKeyDown(KeyCode.Escape) && TaskManager.SP.NeedGuid == false && Application.loadedLevelName != "LoginScene"
                && GameAppCs.SP.Ui2dManager.loadLoginProgress != null && GameAppCs.SP.Ui2dManager.loadLoginProgress.gameObject.activeSelf == false)
            {
                string localizeStr = GameAppCs.SP.GetLocalizeStr();
                string tmpStr = string.Empty;
                // The text is keyed by the locale prefix plus "10261", with the English string as
                // the fallback.
                if (CacheManager.languageConfigMap.ContainsKey(localizeStr + "10261"))
                {
                    tmpStr = CacheManager.languageConfigMap[localizeStr + "10261"].Desc;
                }
                else
                {
                    tmpStr = "Whether to quit the game";
                }
                FriendManager.SP.ShowPop2(tmpStr, false);
            }
        }

    }

    /// <summary>
    /// GetMouseButton is true on every held frame, so HitAction re-evaluates state throughout a
    /// mouse drag; with one touch it runs only on the frame the touch begins.
    /// </summary>
    private void  checkhit()
    {
        if (Input.GetMouseButton(0))
        {
            HitAction();
        }
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                HitAction();
                return;
            }
        }
    }


    /// <summary>
    /// Set on mouse down and cleared on release, so the held and release branches run only for a
    /// press that began here.
    /// </summary>
    private bool mouseHit;

    /// <summary>
    /// Handles mouse panning. On press it records the grab offset. While the button is held it
    /// moves the camera so the grabbed point follows the cursor. On release it either reports a tap
    /// or starts inertia.
    /// </summary>
    private void checkMapMove()
    {
        //多指模式退出
        if (Input.touchCount > 1) return;

        //点击开始
        if (Input.GetMouseButtonDown(0))
        {
            m_screenpos = Input.mousePosition;
            Vector3 position = Input.mousePosition;
            Vector3 curPos = this.camer.ScreenToWorldPoint(position);
            // scen's depth is used so that the offset measures only the x/y distance.
            curPos.z = scen.transform.position.z;
            needplus3 = curPos - scen.transform.position;
            needplus3.z = 0;
            timedeltaPlus = 0;
            isdamp = false;
            vec.x = 0;
            vec.y = 0;
            vx = 0;
            vy = 0;
            mouseHit = true;
        }

        if (mouseHit == false) return;
        //点击中
        if (Input.GetMouseButton(0))
        {
            if (mul != 0) return;
            if (!state) return;

            // Keeps scen's screen depth and swaps in the cursor x/y, so converting back gives the
            // world point under the cursor at scen's depth.
            Vector3 curPos = camer.WorldToScreenPoint(scen.transform.position);
            Vector3 a = scen.transform.position;
            a.z = 0;

            org1 = transform.position;
            vx = Input.GetAxis("Mouse X");
            vy = Input.GetAxis("Mouse Y");
            curPos.x = Input.mousePosition.x;
            curPos.y = Input.mousePosition.y;
            timedeltaPlus += Time.deltaTime;
            tar = camer.ScreenToWorldPoint(curPos) - needplus3;
            tar.z = 0;
            // tar1 shifts the camera opposite to how far scen's origin would have to move to sit
            // under the cursor. The step below covers 60% of that distance per frame, then clamps
            // to the limits. Example: a camera at x 10 with a needed shift of −2 moves to 8.8 this
            // frame.
            tar1 = org1 + a - tar;
            Vector3 v1 = new Vector3(Mathf.Lerp(org1.x, tar1.x, 0.6f), Mathf.Lerp(org1.y, tar1.y, 0.6f), Mathf.Lerp(org1.z, tar1.z, 0.6f));
            if (state && !NewbieGuideManager.Instance.isGuide)
            {
                transform.position = new Vector3(Mathf.Clamp(v1.x, lx, rx), Mathf.Clamp(v1.y, ly, ry), transform.position.z);
            }
            SkyMove();
        }

        float dt = 0.18f;
        //点击结束
        if (Input.GetMouseButtonUp(0))
        {
            mouseHit = false;
            e_screenpos = Input.mousePosition;
            // Less than 15 pixels between press and release counts as a tap rather than a drag.
            if (Vector2.Distance(m_screenpos, e_screenpos) < 15)
            {
                SetMess();
            }
            else
            {

                needplus3 = new Vector3(0, 0, 0);
                // A hold longer than 0.36 s glides at 5% of the last frame's drag step, unless
                // that step was 0.12 units or less. A shorter hold is a flick: the velocity is the
                // negated last mouse axis delta times the hold time times 0.25. For example, axis
                // 4 held for 0.2 s gives −0.2 per frame.
                if (timedeltaPlus > 2 * dt)
                {
                    if (Vector3.Distance(org1, tar1) > 0.12f)
                    {
                        isdamp = true;
                        vec = Vector3.Normalize(tar1 - org1) * Vector3.Distance(org1, tar1) * 0.05f;
                    }
                    else
                    {
                        isdamp = false;
                        vx = 0;
                        vy = 0;
                        vec = Vector3.zero;
                    }

                }
                else
                {
                    isdamp = true;
                    vec.x = -vx * timedeltaPlus * 0.25f;
                    vec.y = -vy * timedeltaPlus * 0.25f;
                }

            }

        }

        // Recomputed every frame before Moveing runs, so the slowdown shrinks with the speed and
        // the glide fades gradually.
        ratio = vec.magnitude / 35;
    }

    /// <summary>
    /// Applies one frame of inertia. Each axis of vec that is within ratio of zero is dropped, the
    /// rest moves ratio toward zero, and the camera shifts by vec, clamped to the limits. Example:
    /// vec.x 0.35 with ratio 0.01 becomes 0.34 and moves the camera 0.34. Gliding stops once both
    /// axes are within twice ratio.
    /// </summary>
    private void Moveing()
    {
        vec.x = Mathf.Abs(vec.x) > ratio ? vec.x : 0;
        vec.y = Mathf.Abs(vec.y) > ratio ? vec.y : 0;

        if (vec.x > 0)
        {
            vec.x -= ratio;
        }
        else if (vec.x < 0)
        {
            vec.x += ratio;
        }

        if (vec.y > 0)
        {
            vec.y -= ratio;
        }
        else if (vec.y < 0)
        {
            vec.y += ratio;
        }

        Vector3 tempPos = transform.position;
        Vector3 org1 = transform.position;
        tempPos.x += vec.x;
        tempPos.y += vec.y;
        transform.position = new Vector3(Mathf.Clamp(tempPos.x, lx, rx), Mathf.Clamp(tempPos.y, ly, ry), transform.position.z);

        if (Mathf.Abs(vec.x) - ratio <= ratio && Mathf.Abs(vec.y) - ratio <= ratio)
        {
            vec.x = 0;
            vec.y = 0;
            vx = 0;
            vy = 0;
            isdamp = false;
        }

        SkyMove();
    }
    /// <summary>
    /// Adjusts orthograghicSize from the scroll wheel or a two-finger pinch, where a larger size
    /// shows more of the map, and also handles single-touch taps.
    /// </summary>
    private void DoCameraSize()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            iscale = true;
            state = true;
            // Scrolling forward lowers the size to zoom in; for example, a wheel value of 0.1 at
            // 0.016 s per frame gives −0.16.
            orthograghicSize += -Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * scaleSpeed * 20;
        }
        if (Input.touchCount == 1)
        {

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                mul = 0;
                m_screenpos = Input.touches[0].position;
                vec = Vector3.zero;
            }

            // Touch release is tested here, since checkMapMove only reads the mouse.
            if (Input.touches[0].phase == TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Canceled)
            {
                e_screenpos = Input.touches[0].position;
                if (Vector2.Distance(m_screenpos, e_screenpos) < 15)
                {
                    SetMess();
                }
                needplus3 = new Vector3(0, 0, 0);

            }

        }

        if (Input.touchCount > 1)
        {
            // A newly placed finger resets the baseline spacing, so the first pinch frame does not
            // jump.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                Touch newTouch1 = Input.GetTouch(0);
                Touch newTouch2 = Input.GetTouch(1);
                this.lastDist = Vector2.Distance(newTouch1.position, newTouch2.position);
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                iscale = true;
                mul = 1;
                state = true;
                vec = Vector3.zero;
                Touch newTouch1 = Input.GetTouch(0);
                Touch newTouch2 = Input.GetTouch(1);

                this.curDist = Vector2.Distance(newTouch1.position, newTouch2.position);
                // Only 60% of the spacing change is used, and spreading the fingers zooms in.
                // Example: spacing going from 200 to 210 pixels at 0.016 s gives d1 = 206 and
                // lowers the size by 0.048.
                float d1 = Mathf.Lerp(lastDist, curDist, 0.6f);
                orthograghicSize -= (d1 - lastDist) * Time.deltaTime * 0.5f;
                lastDist = curDist;
            }
            else
            {
                mul = 2;
            }
        }

        if (iscale)
        {
            // An out-of-range value is pulled to the limit in the field only; the camera keeps its
            // last written size until a later zoom step writes the clamped one.
            if (orthograghicSize >= minScaleSize && orthograghicSize <= maxScaleSize)
            {
                this.GetComponent<Camera>().orthographicSize = orthograghicSize;
            }
            else
            {
                if (orthograghicSize <= minScaleSize)
                {
                    orthograghicSize = minScaleSize;
                }

                if (orthograghicSize >= maxScaleSize)
                {
                    orthograghicSize = maxScaleSize;
                }

            }

            // The view size may have changed, so the limits are rebuilt and the camera pulled back
            // inside them.
            scopeSet();

            iscale = false;
            checkmapOutLine();
        }
    }

    /// <summary>
    /// Clamps the camera position to lx..rx and ly..ry, then updates the parallax layers.
    /// </summary>
    private void checkmapOutLine()
    {
        Vector3 temp = transform.position;
        if (temp.x > rx)
        {
            temp.x = rx;
        }

        if (temp.x < lx)
        {
            temp.x = lx;
        }

        if (temp.y > ry)
        {
            temp.y = ry;
        }

        if (temp.y < ly)
        {
            temp.y = ly;
        }

        transform.position = temp;
        SkyMove();
    }

    //伪视差实现
    private void SkyMove()
    {
        if (planet != null && moutain_main != null && moutain_crowed != null && indexpos != null)
        {
            Vector3 _index = indexpos.position;
            float _offx = transform.position.x - _index.x;
            planet.position = new Vector3(indexpos.position.x + _offx, planet.position.y, planet.position.z);
            moutain_main.position = new Vector3(indexpos.position.x + _offx * 0.98f, moutain_main.position.y, moutain_main.position.z);
            moutain_crowed.position = new Vector3(indexpos.position.x + _offx * 0.95f, moutain_crowed.position.y, moutain_crowed.position.z);
        }

    }
}
