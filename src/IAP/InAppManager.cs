/*
 * Unity IAP listener that registers a fixed list of product ids, starts Unity Purchasing once,
 * begins purchases and applies each purchase when the store reports it. The controller and
 * extension provider are static, so they outlive any one instance. They are set only in
 * OnInitialized, and IsInitialized needs both. A purchase goes from BuyProductID to the store,
 * then back through ProcessPurchase or OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace IAP
{
    public class InAppManager : MonoBehaviour,IStoreListener
    {
        //------------------------ 订单ID------------------------
        public  static IStoreController m_StoreController;          // 供Unity Purchasing系统调用的方法
        /// <summary>
        /// Assigned together with the controller when initialization succeeds; until then every
        /// purchase and restore request only logs a failure.
        /// </summary>
        private  static IExtensionProvider m_StoreExtensionProvider; // 供Unity Purchasing系统调用的方法

        private bool startBuy = false;

        /// <summary>
        /// These ids must match the products set up in the store, and ProcessPurchase compares them
        /// ordinally, so case matters.
        /// </summary>
        public const string pAllSkins   = "buyallskins";
        public const string pAllHats    = "buyallhats";
        public const string pCoins200k  = "coins200k";
        public const string pGem120     = "gem120";
        public const string pGem500     = "gem500";
        public const string pGem1500    = "gem1500";
        public const string pGem5000    = "gem5000";

        public const string pNoAds      = "gp_no_ads";

        //------------------------always------------------------
        void Start()
        {
            // An object already named IAP counts as the persistent instance, so this one is
            // destroyed and returns before it can rename itself or survive scene loads.
            if (GameObject.Find("IAP"))
            {
                Destroy(gameObject);
                return;
            }
            gameObject.name = "IAP";
            DontDestroyOnLoad(gameObject);

            // The static controller lets a later instance skip initialization that an earlier one
            // already finished.
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        { if (!IsInitialized()) { // 查看是否已经初始化
                var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
                // Unlocks and no-ads are non-consumable, so the store keeps them owned; coins and
                // gems are consumable and can be bought again.
                builder.AddProduct(pAllSkins, ProductType.NonConsumable);
                builder.AddProduct(pAllHats, ProductType.NonConsumable);
                builder.AddProduct(pCoins200k, ProductType.Consumable);
                builder.AddProduct(pGem120, ProductType.Consumable);
                builder.AddProduct(pGem500, ProductType.Consumable);
                builder.AddProduct(pGem1500, ProductType.Consumable);
                builder.AddProduct(pGem5000, ProductType.Consumable);
                builder.AddProduct(pNoAds, ProductType.NonConsumable);
                // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed;
                // until then IsInitialized stays false.
                UnityPurchasing.Initialize(this, builder);
            }
        }

        // 查看是否初始化 (controller and extension provider)
        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null; // 检查是否初始化，初始化成功则为true
        }

        public void BuyProductID(string productId)
        {
            startBuy = true;
            try
            {
                if (IsInitialized())
                {
                    Product product = m_StoreController.products.WithID(productId);
                    // An unknown id gives null and an unavailable product is refused; both cases
                    // only log.
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // Returns at once; the result comes later through ProcessPurchase or
                        // OnPurchaseFailed.
                        m_StoreController.InitiatePurchase(product); // 异步发起购买
                    }
                    else
                    {
                        Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    Debug.Log ("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
            }
        }

        public void RestorePurchases()
        {
            if (!IsInitialized()) // If Purchasing has not yet been set up ...
            {
                Debug.Log ("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // Restore counts as supported only on iPhone and macOS players; elsewhere a failure
            // with the current platform is logged.
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                Debug.Log("RestorePurchases started ...");
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }

        /// <summary>
        /// 初始化成功调用
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: Completed!");
            m_StoreController = controller; // 获得Purchasing 控制器
            m_StoreExtensionProvider = extensions; // 获得Purchasing 扩展(由平台提供)
        }

        /// <summary>
        /// 初始化失败调用
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// 获得购买商品消息后调用
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Debug.Log (string.Format ("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (string.Equals(args.purchasedProduct.definition.id, pAllSkins, StringComparison.Ordinal))
            {
                // Needs an object named MenuManager with a Menu component in the current scene
                // when the purchase arrives.
                GameObject.Find("MenuManager").GetComponent<Menu>().UnlockAllSkins();
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pAllHats, StringComparison.Ordinal))
            {
                GameObject.Find("MenuManager").GetComponent<Menu>().UnlockAllHats();
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pCoins200k, StringComparison.Ordinal))
            {
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pGem120, StringComparison.Ordinal))
            {
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pGem500, StringComparison.Ordinal))
            {
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pGem1500, StringComparison.Ordinal))
            {
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pGem5000, StringComparison.Ordinal))
            {
            }
            // 去广告
            else if (string.Equals(args.purchasedProduct.definition.id, pNoAds, StringComparison.Ordinal))
            {
                // The no-ads choice is stored in PlayerPrefs as 1, and the object named b_noads is
                // removed.
                PlayerPrefs.SetInt("noads", 1);
                Destroy(GameObject.Find("b_noads"));
            }
            // Complete tells Unity IAP the purchase is finished, so it is not delivered again;
            // every id, matched or not, reaches this return.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // Logs the store-specific id, not the generic product id used elsewhere.
            Debug.Log(string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }
}
