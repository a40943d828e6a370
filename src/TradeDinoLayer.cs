/*
 * Sets the draw order of a trader dragon's sprite from its vertical world position, so that
 * sprites higher on screen draw behind lower ones. When the object is enabled, a one-off coroutine
 * waits half a second, then assigns an order from the parent's Y using two bands of unit-wide
 * ranges. BeginChange starts a loop that re-sorts the sprite every 0.1 seconds from its own Y
 * while it moves. OnDisable clears tempBool, which ends that loop.
 */
using UnityEngine;
using System.Collections;

/// 商人龙层级控制类
    public class TradeDinoLayer : UnityEngine.MonoBehaviour
    {
        private SpriteRenderer myRender;
        private float speed = 0.5f;
        /// <summary>
        /// Loop flag for ChangeLayer: BeginChange sets it to true and OnDisable sets it to false.
        /// </summary>
        private bool tempBool = true;

        void OnEnable()
        {
            this.StartCoroutine(WaitEnable());
        }

        IEnumerator WaitEnable()
        {
            yield return new WaitForSeconds(0.5f);
            myRender = transform.gameObject.GetComponent<SpriteRenderer>();
            // The first pass reads the parent's position, while ChangeLayer reads this transform's
            // own position.
            float tempY = transform.parent.position.y;
            // Upper band: a Y in [27,33) maps to orders 7 down to 2, one step per unit, so Y=29.4
            // gives 5. Any Y at or above 33 leaves the order unchanged.
            if (tempY > 27)
            {
                if (tempY >= 27 && tempY < 28)
                {
                    myRender.sortingOrder = 7;
                }
                else if (tempY >= 28 && tempY < 29)
                {
                    myRender.sortingOrder = 6;
                }
                else if (tempY >= 29 && tempY < 30)
                {
                    myRender.sortingOrder = 5;
                }
                else if (tempY >= 30 && tempY < 31)
                {
                    myRender.sortingOrder = 4;
                }
                else if (tempY >= 31 && tempY < 32)
                {
                    myRender.sortingOrder = 3;
                }
                else if (tempY >= 32 && tempY < 33)
                {
                    myRender.sortingOrder = 2;
                }
            }
            else
            {
                // Lower band: a Y in [13,18) maps to orders 6 down to 2, and any Y outside that
                // range keeps the current order.
                if (tempY >= 13 && tempY < 14)
                {
                    myRender.sortingOrder = 6;
                }
                else if (tempY >= 14 && tempY < 15)
                {
                    myRender.sortingOrder = 5;
                }
                else if (tempY >= 15 && tempY < 16)
                {
                    myRender.sortingOrder = 4;
                }
                else if (tempY >= 16 && tempY < 17)
                {
                    myRender.sortingOrder = 3;
                }
                else if (tempY >= 17 && tempY < 18)
                {
                    myRender.sortingOrder = 2;
                }
            }
            // The sorting layer is set to ID 2 every time, whatever the Y value.
            myRender.sortingLayerID = 2;
        }

        public void BeginChange()
        {
            this.tempBool = true;
            this.StartCoroutine(ChangeLayer());
        }

        IEnumerator ChangeLayer()
        {
            myRender = transform.gameObject.GetComponent<SpriteRenderer>();
            while (tempBool)
            {
                // The 0.5 shift moves the band edges to half-units; Y=15.2 gives 14.7, which falls
                // in [14.5,15.5) and so gets order 5.
                float tempY = transform.position.y - 0.5f;
                if (tempY >= 13.5f && tempY < 14.5f)
                {
                    myRender.sortingOrder = 6;
                }
                else if (tempY >= 14.5f && tempY < 15.5f)
                {
                    myRender.sortingOrder = 5;
                }
                else if (tempY >= 15.5f && tempY < 16.5f)
                {
                    myRender.sortingOrder = 4;
                }
                else if (tempY >= 16.5f && tempY < 17.5f)
                {
                    myRender.sortingOrder = 3;
                }
                else if (tempY >= 17.5f && tempY < 18)
                {
                    myRender.sortingOrder = 2;
                }
                // Re-sorts ten times a second, which is enough to follow the iTween motion without
                // sorting every frame.
                yield return new WaitForSeconds(0.1f);
            }
        }

        void OnDisable()
        {
            tempBool = false;
        }
    }
