// Stand-in of the engine's UI and in-app purchase packages: written from what src/ calls, not the
// engine or the store. No store is reached: the purchase button answers unpaid.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
        public Sprite overrideSprite;
    }
}

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public enum PurchaseFailureReason { PaymentDeclined }

    public class IAPButton : MonoBehaviour
    {
        /// <summary>Only a test's own call sets this, to have the store answer paid.</summary>
        public static bool answersPaid;

        public string productId;
        public Action<Product> onPurchaseComplete;
        public Action<Product, PurchaseFailureReason> onPurchaseFailed;

        /// <summary>The button's click.</summary>
        public void PurchaseProduct()
        {
            Product product = new Product { definition = new ProductDefinition { id = productId } };
            if (answersPaid)
                onPurchaseComplete(product);
            else
                onPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
