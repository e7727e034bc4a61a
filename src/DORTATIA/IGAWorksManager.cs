/*
 * Starts the Igaworks plugin once and keeps its session in step with the app lifecycle, while
 * forwarding event and purchase tracking to Igaworks and the Facebook SDK. Initialize sets up the
 * plugin and opens the first session. After that, pausing ends the session, resuming opens a new
 * one, and quitting ends it.
 */
using System.Collections.Generic;

using UnityEngine;

namespace DORTATIA
{
    public class IGAWorksManager : MonoManager<IGAWorksManager, DontDestroyable>
    {
        /// <summary>
        /// Guards Initialize so that repeat calls on the same instance do not set up the plugin
        /// again.
        /// </summary>
        public bool isInitialize = false;
        public static bool isCancelIos = false;

        public static readonly string FIRSTTIME_NICKNAME = "Nickname";
        public static readonly string FIRSTTIME_TUTORIAL_START = "TutorialStart";
        public static readonly string FIRSTTIME_TUTORIAL_END = "TutorialEnd";
        public static readonly string FIRSTTIME_ERU_STORY_3 = "ERU_story3";
        public static readonly string FIRSTTIME_LV10_ACHIEVED = "Lv10_achieved";
        public static readonly string FIRSTTIME_LV20_ACHIEVED = "Lv20_achieved";

        /// <summary>
        /// Each RETENTION_ string equals its FIRSTTIME_ counterpart, so the two sets differ only in
        /// which Adbrix call receives them.
        /// </summary>
        public static readonly string RETENTION_TUTORIAL_START = "TutorialStart";
        public static readonly string RETENTION_TUTORIAL_END = "TutorialEnd";
        public static readonly string RETENTION_ERU_STORY_3 = "ERU_story3";
        public static readonly string RETENTION_LV10_ACHIEVED = "Lv10_achieved";
        public static readonly string RETENTION_LV20_ACHIEVED = "Lv20_achieved";

        public override void Initialize()
        {
            if (!isInitialize)
            {
                isInitialize = true;

                //IGA Works init
                IgaworksInit();
                IgaworksStart();
            }
        }

        public override void Terminate()
        {
        }

        /// <summary>
        /// Initialize calls this before IgaworksStart, so the session opens only after the plugin
        /// is set up.
        /// </summary>
        public void IgaworksInit()
        {
            TnkAd.Plugin.Instance.applicationStarted();

            IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();                         
        }

        public void IgaworksStart()
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {                
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            }

            // FB.IsInitialized skips app activation when the Facebook SDK is not ready yet.
            if (!pauseStatus
                && FB.IsInitialized)
            {
                FB.ActivateApp();
            }
        }

        void OnApplicationFocus(bool focusStatus)
        {
            // Each time focus returns, the navigation bar is hidden again.
            if (focusStatus)
            {
                Disable_NavigationKey.DisableNavUI();
            }
        }

        public void FirstTimeExperience(string eventID)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(eventID);
        }

        public void Retention(string eventID)
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(eventID);
        }


        public void OnApplicationQuit()
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        }

        /// <summary>
        /// The same buyID goes to Igaworks and to the Facebook purchase log as a parameter; with
        /// the defaults the purchase is logged with amount 0 and an empty currency.
        /// </summary>
        public void BuyTracking(string buyID, float priceAmount = 0f, string priceCurrency = "")
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(buyID);

            //일단 패키지명으로 구분 하도록 한다.
            Dictionary<string, object> PurchaseParameters = new Dictionary<string, object>();
            PurchaseParameters["mygame_packagename"] = buyID;

            FB.AppEvents.LogPurchase(priceAmount, priceCurrency, PurchaseParameters);

        }

        public void OpenCrossPromotion()
        {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Promotion.showAD("spcrosslive");                       
        }
    }
}
