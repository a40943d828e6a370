/*
 * Warehouse upgrade dialog with a close button and two upgrade buttons. Each upgrade button hides
 * the dialog and sends an HTTP request to the "BulidingAction.storeUpgrade" service. The request
 * is a JSON object holding the user's ucode and a currencytype string, which the code comments tie
 * to diamonds for "1" and game coins for "0". onStorageUpdate only logs the current warehouse
 * level and is public so it can be called from outside.
 */
using LitJson;
using System.Text;
using UnityEngine;

/// 仓库升级

    public class StorageUpdate : UIBaiscCs
    {
        #region 定义
        //仓库升级场景名称
        public static string NAME = "StorageUpdate";
        //仓库升级单例对象
        private static StorageUpdate storage_update;
        /// <summary>
        /// Read-only static accessor that returns the storage_update field.
        /// </summary>
        public static StorageUpdate SP
        {
            get
            {
                return storage_update;
            }
        }
        public UISprite storageupdate_bk;
        public UIImageButton storageupdate_close;
        public UISprite storageupdate_limite_icon;
        public UISprite storageupdate_limite_icon_coin;
        public UILabel storageupdate_limite_string;
        public UILabel storageupdate_limite_string_coin;
        public UILabel storageupdate_lock;
        public UILabel storageupdate_lock_coin;
        public UISprite storageupdate_title;
        public UILabel storageupdate_title_string;
        public UIImageButton storageupdate_update;
        public UIImageButton storageupdate_update_coin;
        #endregion

        #region 函数
        // Use this for initialization

        //更新
        void Start()
        {
            // All three buttons share one handler, which tells them apart by comparing the clicked
            // GameObject.
            UIEventListener btnClick = UIEventListener.Get(storageupdate_close.gameObject);
            btnClick.onClick = OnClickSelectCard;
            btnClick = UIEventListener.Get(storageupdate_update.gameObject);
            btnClick.onClick = OnClickSelectCard;
            btnClick = UIEventListener.Get(storageupdate_update_coin.gameObject);
            btnClick.onClick = OnClickSelectCard;
        }

        //更新点击事件
        private void OnClickSelectCard(GameObject obj)
        {
            if (storageupdate_close.gameObject == obj)
            {
                //关闭仓库升级
                Debug.Log("dev:关闭仓库升级");
                UI_2DManagerCs.SP.HidenUIByName2(NAME);
            }
            else if (storageupdate_update.gameObject == obj)
            {
                //钻石升级仓库
                Debug.Log("dev:钻石升级仓库");
                // The dialog is hidden before the request is built, so it closes whether or not
                // the upgrade succeeds.
                UI_2DManagerCs.SP.HidenUIByName2(NAME);
                StringBuilder send_data = new StringBuilder();
                // LitJson writes straight into send_data, producing {"ucode":<user
                // code>,"currencytype":"1"}; WriteObjectEnd must run before ToString for the
                // object to be closed.
                JsonWriter writer = new JsonWriter(send_data);
                writer.WriteObjectStart();
                writer.WritePropertyName("ucode");
                writer.Write(CacheManager.SP.userVo.ucode);
                writer.WritePropertyName("currencytype");
                // currencytype is written as a string, not a number, and this value is the only
                // difference from the coin branch below.
                writer.Write("1");
                writer.WriteObjectEnd();
                string send_string = send_data.ToString();
                // Both branches post to the same service with identical flags; only the JSON body
                // differs.
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.storeUpgrade", send_string, true, false, string.Empty);
            }
            else if (storageupdate_update_coin.gameObject == obj)
            {
                //游戏币升级仓库
                Debug.Log("dev:游戏币升级仓库");
                UI_2DManagerCs.SP.HidenUIByName2(NAME);
                StringBuilder send_data = new StringBuilder();
                JsonWriter writer = new JsonWriter(send_data);
                writer.WriteObjectStart();
                writer.WritePropertyName("ucode");
                writer.Write(CacheManager.SP.userVo.ucode);
                writer.WritePropertyName("currencytype");
                // "0" selects game coin payment, where the branch above sends "1" for diamonds.
                writer.Write("0");
                writer.WriteObjectEnd();
                string send_string = send_data.ToString();
                GameAppCs.SP.SendHttpMsg(GameAppCs.SP.registerHttpServicePath, "BulidingAction.storeUpgrade", send_string, true, false, string.Empty);
            }
        }

        //仓库升级完毕事件
        public void onStorageUpdate()
        {
            // Only logs the level already in userVo.Storecode; this class does not refresh the
            // level itself.
            Debug.Log("仓库升级成功，当前等级为:" + CacheManager.SP.userVo.Storecode);
        }

        #endregion

    }
