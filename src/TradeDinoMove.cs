/*
 * Walks a trader dragon along two scene waypoints, then hands over to the dragon object held in
 * TraderManager. On enable it finds the root objects TradeMovePoing1 and TradeMovePoing2 and
 * starts a five-second linear iTween. When that tween finishes, iTween calls BeginMove2 by name,
 * and the end of the second leg calls EndMove. EndMove reveals the matching dragon entry if it
 * exists, refreshes a bubble state, and always destroys this walker.
 */
using UnityEngine;

/// 商人龙走到交易点随即销毁
    public class TradeDinoMove : UnityEngine.MonoBehaviour
    {
        private Transform movePoint1, movePoint2;
        [HideInInspector]
        public int myID;

        void OnEnable()
        {
            movePoint1 = GameObject.Find("/TradeMovePoing1").transform;
            movePoint2 = GameObject.Find("/TradeMovePoing2").transform;
            BeginMove1();
        }

        private void BeginMove1()
        {
            // The "oncomplete" string is a method name that iTween invokes on this GameObject, so
            // renaming BeginMove2 or EndMove breaks the chain.
            iTween.MoveTo(gameObject, iTween.Hash("position", movePoint1.position, "time", 5, "easetype", iTween.EaseType.linear, "oncomplete", "BeginMove2"));
        }

        private void BeginMove2()
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", movePoint2.position, "time", 5, "easetype", iTween.EaseType.linear, "oncomplete", "EndMove"));
        }

        private void EndMove()
        {
            if (TraderManager.SP.dragonDataMap.ContainsKey(myID))
            {
                TraderManager.SP.dragonDataMap[myID].gameObj.SetActive(true);
                GameObject tempObj = TraderManager.SP.dragonDataMap[myID].gameObj;
                // The revealed dragon's child sprite, which has the same name as its parent, is
                // given alpha 0, so it starts fully transparent.
                tempObj.transform.FindChild(tempObj.name).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                BubbleManager.SP.RefreshState(4, true);
            }
            // Runs even when myID is not in the map, so the walker is always removed.
            Destroy(gameObject);
        }
    }
