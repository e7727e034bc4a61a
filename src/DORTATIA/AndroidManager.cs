/*
 * Calls static methods of a Java plugin class on Android and carries one server-checked store
 * purchase through it. Void calls go through CallFunction, which caches one Java object per class
 * name and posts the call to the activity's UI thread; on other platforms it returns at once. A
 * purchase starts with SendPkt_BillingTransactionRequest, whose SUCCEED reply passes the product
 * and transaction id to Buy_Google_InApp_Item. ResultSignature later sends a receipt for
 * verification, and a verified reply consumes the purchase data stored in crtPurchaseData.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DORTATIA
{
    public class AndroidManager : MonoManager<AndroidManager, DontDestroyable>
    {
        private const string PACKAGE_NAME = "com.selronor.projectsplugin.NotificationManager";

        private bool isGoogleSign = false;

        /// <summary>
        /// Parsed store items keyed by ProductID; the first entry for an ID is kept, and later
        /// strings with the same ID are dropped.
        /// </summary>
        private Dictionary<String, InAppItemInfo> googleInAppItemList = new Dictionary<string, InAppItemInfo>();

        /// <summary>
        /// Static, so every instance shares it and it outlives scene loads; keyed by Java class
        /// name and filled by both CallFunction and CallFunctionString.
        /// </summary>
        private static Dictionary<string, AndroidJavaObject> androidObjPool = new Dictionary<string, AndroidJavaObject>(); // 최초 한번만 생성되어 재사용됨

        private string crtPayload;

        /// <summary>
        /// Written by SendPkt_VerifyReceipt and read by RecvPkt_VerifyReceipt, so a second
        /// verification sent before the first reply replaces the value that reply will consume.
        /// </summary>
        private string crtPurchaseData;

        public override void Initialize()
        {
        }

        public override void Terminate()
        {
        }

        void OnApplicationPause(bool pauseStatus)
        {
        }

        /// <summary>
        /// Fire-and-forget: the static Java method runs later on the Android UI thread, so no
        /// result or Java-side failure comes back here, and exceptions while setting up the call
        /// are swallowed.
        /// </summary>
        public void CallFunction(string className, string methodName, params object[] args)
        {

            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            try
            {
                AndroidJavaObject bridge;
                if (androidObjPool.ContainsKey(className))
                {
                    bridge = androidObjPool[className];
                }
                else
                {
                    bridge = new AndroidJavaObject(className);
                    androidObjPool.Add(className, bridge);
                }

                // The current activity is looked up on every call because runOnUiThread has to be
                // invoked on it.
                AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

                currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    bridge.CallStatic(methodName, args);
                }
                ));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Synchronous version of CallFunction: runs on the calling thread and returns the Java
        /// string, or an empty string off Android, and lets exceptions reach the caller.
        /// </summary>
        public String CallFunctionString(string className, string methodName, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return string.Empty;
            }

            AndroidJavaObject bridge;
            if (androidObjPool.ContainsKey(className))
            {
                bridge = androidObjPool[className];
            }
            else
            {
                bridge = new AndroidJavaObject(className);
                androidObjPool.Add(className, bridge);
            }
            return androidObjPool[className].CallStatic<string>(methodName, args);
        }
        #region Recieve / Get

        /// <summary>
        /// These send a request and return nothing, since CallFunction gives no value back.
        /// </summary>
        public void Get_Enable_Internal_Memory()
        {
            CallFunction(PACKAGE_NAME, "Enable_Use_InternalMemory_Amount");
        }

        public void Get_Enable_External_Memory()
        {
            CallFunction(PACKAGE_NAME, "Enable_Use_ExternalMeory_Amount");
        }

        public void Get_Network_Status()
        {
            CallFunction(PACKAGE_NAME, "Check_NetworkStatus");
        }
        #endregion

        #region Google InApp Items

        public void Request_Google_InApp_Items()
        {
            CallFunction(PACKAGE_NAME, "Request_Game_InApp_Items");
        }

        /// <summary>
        /// RecvPkt_BillingTransactionRequest passes the server transaction id as DeveloperPay.
        /// </summary>
        public void Buy_Google_InApp_Item(string ProductID , string DeveloperPay)
        {
            CallFunction(PACKAGE_NAME, "Buy_InApp_Item", ProductID, DeveloperPay);
        }

        #endregion

        #region Recieve / Get

        /// <summary>
        /// Parses a decimal string, e.g. "1048576" gives 1048576; a null string gives 0, and an
        /// empty or non-numeric one makes Convert.ToInt64 throw FormatException.
        /// </summary>
        public long Recieve_Enable_Internal_Memory(string MemAmount)
        {
            long rtValue = 0;
          
            rtValue = Convert.ToInt64(MemAmount);

            return rtValue;
        }

        public long Recieve_Enable_External_Memory(string MemAmount)
        {
            long rtValue = 0;

            rtValue = Convert.ToInt64(MemAmount);

            return rtValue;
        }

        /// <summary>
        /// Example: "3" yields STATUS_WIFI. An empty string, or any number outside 0 to 3, leaves
        /// the NONE default, and a non-numeric string throws FormatException.
        /// </summary>
        public NETWORK_STATUS Get_Network_Status(string NetStatus)
        {
            NETWORK_STATUS rtValue = NETWORK_STATUS.NONE;
          /*
            0 : NONE,
            1 : 4G,
            2 : 3G
            3 : WIFI
            */
            if (NetStatus.Length>0)
            {
                int status = Convert.ToInt32(NetStatus);

                switch (status)
                {
                    case 0:
                        rtValue = NETWORK_STATUS.NONE;
                        break;
                    case 1:
                        rtValue = NETWORK_STATUS.STATUS_4G;
                        break;
                    case 2:
                        rtValue = NETWORK_STATUS.STATUS_3G;
                        break;
                    case 3:
                        rtValue = NETWORK_STATUS.STATUS_WIFI;
                        break;
                }
            }

            return rtValue;
        }

        /// <summary>
        /// One call stores one item; an empty string leaves ProductID empty, so such an item is
        /// stored under the empty key.
        /// </summary>
        public void Get_GoogleInApp_Items(string ItemInfoString)
        {
            InAppItemInfo InfoArr = new InAppItemInfo();
            InfoArr.SetInAppItemInfo(ItemInfoString);

            if (!googleInAppItemList.ContainsKey(InfoArr.ProductID)) 
            {
                googleInAppItemList.Add(InfoArr.ProductID, InfoArr);
            }
        }

        /// <summary>
        /// Expects receipt and purchase data joined by '|': "sig|data" sends "sig" as the receipt
        /// and "data" as purchase data, and text after a second '|' is ignored.
        /// </summary>
        public void ResultSignature(string signature)
        {
            string[] signatureSplit = signature.Split('|');

            SendPkt_VerifyReceipt(signatureSplit[0], signatureSplit[1]);
        }
        
        //전달된 앱 아이템 구매건 실제 소비 데이터를 삭제하고 미구매상태로 변경합니다
        public void Consume_InApp_Item(string purchaseData)
        {
            CallFunction(PACKAGE_NAME, "Consume_InApp_Item", purchaseData);
        }

        public void ResultBuyItem(string payload)
        {
        }

        public void ErrorInApp(string err)
        {
        }
        #endregion

        #region Send Packet

        /// <summary>
        /// On SUCCEED, the server reply starts the store purchase through Buy_Google_InApp_Item.
        /// </summary>
        public void SendPkt_BillingTransactionRequest(int shopIndex)
        {
            Packet.PKTBillingTransactionRequest pkt = new Packet.PKTBillingTransactionRequest();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.ShopIndex = shopIndex;
            pkt.MarketType = Packet.DataType.eMarketType.GoogleStore;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_BillingTransactionRequest);
        }

        public void SendPkt_VerifyReceipt(string signature, string purchaseData)
        {
            crtPurchaseData = purchaseData;

            Packet.PKTVerifyReceipt pkt = new Packet.PKTVerifyReceipt();

            pkt.AccountSN = DataManager.inst.AccountSN;
            pkt.AuthKey = DataManager.inst.AuthKey;
            pkt.MarketType = Packet.DataType.eMarketType.GoogleStore;
            pkt.MarketReceipt = signature;
            pkt.MarketPurchaseData = purchaseData;

            NetworkManager.inst.SendPacket(pkt, RecvPkt_VerifyReceipt);
        }

        #endregion

        #region Recv Packet

        /// <summary>
        /// Only SUCCEED is handled; string.Format turns a null transaction id into an empty string
        /// before it goes to the plugin.
        /// </summary>
        private void RecvPkt_BillingTransactionRequest(Packet.Base.IPacket pkt_)
        {
            Packet.PKTBillingTransactionRequestResult receivePkt = (Packet.PKTBillingTransactionRequestResult)pkt_;

            switch (receivePkt.ResultCode)
            {
                case Packet.PKTBillingTransactionRequestResult.eResultCode.SUCCEED:
                    {
                        string ProductId = receivePkt.ProductId;
                        string transactionId = string.Format("{0}", receivePkt.TransactionId);
                        crtPayload = receivePkt.TransactionId;

                        Buy_Google_InApp_Item(ProductId, transactionId);
                    }

                    break;
            }
        }

        /// <summary>
        /// Any result other than SUCCEED leaves the purchase unconsumed.
        /// </summary>
        private void RecvPkt_VerifyReceipt(Packet.Base.IPacket pkt_)
        {
            Packet.PKTVerifyReceiptResult receivePkt = (Packet.PKTVerifyReceiptResult)pkt_;

            switch (receivePkt.ResultCode)
            {
                case Packet.PKTVerifyReceiptResult.eResultCode.SUCCEED:
                    {
                        Consume_InApp_Item(crtPurchaseData);
                    }
                    break;
            }

        }
        #endregion
    }
}
