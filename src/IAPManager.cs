using UnityEngine;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Registers a single subscription product and reports the subscription state to GL_Game after
/// initialization and after each validated purchase.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    private IStoreController controller; // The Unity Purchasing system.

    private IExtensionProvider extensions; // Store-specific Purchasing subsystems.

    //订阅产品
    private const string INAPP_ID = "iap_1";

    //添加商品信息
    private ConfigurationBuilder builder;

    public IAPManager()
    {
    }

    void Start()
    {
        InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Stops a second registration. Both fields are set only in OnInitialized.
        if (IsInitialized())
            return;

        builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(INAPP_ID, ProductType.Subscription);

        // Initialization is asynchronous, and OnInitialized or OnInitializeFailed runs later.
        // Until then BuyProductID only logs.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return controller != null && extensions != null;
    }

    //初始化成功回调 controller对应用内计费过程进行管理，也是提供获取正在销售的产品和对这些产品进行购买操作的地方。extensions会告诉你相关插件的回调信息。
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.LogError("~~~IAP: 初始化成功");
        this.controller = controller;
        this.extensions = extensions;
        // CheckIsSubcripted reads controller, so both fields must be assigned before this call.
        Mono_Singleton<GL_Game>._instance.SetSubscription(CheckIsSubcripted());
    }

    //初始化失败
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("~~~IAP: 初始化失败" + error);
    }  

    /// <summary>
    /// The outcome arrives later through ProcessPurchase or OnPurchaseFailed, not as a return
    /// value.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If IAP service has not been initialized, fail hard.
        if (IsInitialized())
        {
            Product product = controller.products.WithID(productId);

            // If the look-up found a product for this device's store and that product is ready to be sold ...
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                controller.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        // A purchase counts as valid unless Validate throws or some receipt entry names a
        // different product.
        bool validPurchase = true;

        // Unity IAPs validation logic

        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try
        {
            // One receipt can hold several entries, and a single entry for another product rejects
            // the whole purchase.
            IPurchaseReceipt[] result = validator.Validate(e.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                if(productReceipt.productID != e.purchasedProduct.definition.id)
                {
                    //登录用户的productId和当前订阅的productId 不匹配
                    Debug.Log("Invalid receipt data");
                    validPurchase = false;
                }
            }
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        if (validPurchase)
        {
            // Only INAPP_ID triggers the success handler. Any other id is completed without
            // effect.
            switch (e.purchasedProduct.definition.id)
            {
                case INAPP_ID:
                    {
                        //注意这里是成功之后的回调！
                        buySuccess();
                        break;
                    }
            }
        }

        // Complete is returned even for an invalid receipt, so the store treats the transaction as
        // finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// 支付失败  任何交易出现错误、用户取消等都会走这里
    /// </summary>
    public void OnPurchaseFailed(Product p, PurchaseFailureReason r)
    {
        // A product purchase attempt did not succeed. Check PurchaseFailureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, r));
    }


    /// <summary>
    /// 恢复购买
    /// </summary>
    public void RestorePurchases()

    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // 如果我是ios执行恢复购买操作
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.tvOS ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // An explicit restore runs only on Apple platforms. Elsewhere this only logs.
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensions.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases.
            apple.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

    }
    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored " + success.ToString());
    }


    /// <summary>
    /// 提供购买按钮的接口
    /// </summary>
    public void MyBuy()
    {
        BuyProductID(INAPP_ID);
    }

    private void buySuccess()
    {
        print("~~~订阅成功");
        Mono_Singleton<GL_Game>._instance.SubscribeSuccess();
    }

    /// <summary>
    /// 订阅是否成功
    /// </summary>
    /// <returns></returns>
    public bool CheckIsSubcripted()
    {
        if (controller != null)
        {
            Product product = controller.products.WithID(INAPP_ID);

            CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

            // No product or no receipt counts as not subscribed.
            if (product == null || product.receipt == null)
            {
                return false;
            }

            // An IAPSecurityException from Validate is not caught here and reaches the caller,
            // OnInitialized included.
            IPurchaseReceipt[] result = validator.Validate(product.receipt);

            // Only the first receipt is checked. The as-cast gives null for a non-Google receipt,
            // which reads as not subscribed.
            return isSubscriptionActive(result[0] as GooglePlayReceipt);
        }
        return false;
    }

    public bool isSubscriptionActive(GooglePlayReceipt googleReceipt)
    {
        bool isSubscribed = false;
        var receipt = googleReceipt;

        // Only the Purchased state counts, and every other state reads as not subscribed.
        if (receipt != null && receipt.purchaseState == GooglePurchaseState.Purchased)
        {
            isSubscribed = true;
            return isSubscribed;
        }
        return isSubscribed;
    }
}
