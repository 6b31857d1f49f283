// Stand-in for Unity IAP (UnityEngine.Purchasing): the local store behind UnityPurchasing. It
// offers every configured product at one fixed price and takes no payment: a purchase fails
// unless the internal switch `paid` is set (by tests only), in which case the product gets a
// receipt and the listener processes the purchase. A restore replays the owned non-consumables.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal const string Price = "$1.99";

        // The only way to make the store take payment.
        internal static bool paid = false;

        private static int _lastTransactionId;

        private readonly IStoreListener _listener;
        private readonly ProductCollection _products;

        internal LocalStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            _listener = listener;
            List<Product> products = new List<Product>();
            foreach (ProductDefinition definition in definitions)
            {
                Product product = new Product(definition, new ProductMetadata(Price));
                product.availableToPurchase = true;
                products.Add(product);
            }
            _products = new ProductCollection(products);
        }

        public ProductCollection products
        {
            get { return _products; }
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
                return;

            if (!product.availableToPurchase || _products.WithID(product.definition.id) != product)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            if (!paid)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            _lastTransactionId++;
            product.receipt = "{\"Store\":\"LocalStore\",\"TransactionID\":\"" + _lastTransactionId + "\"}";
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>()
        {
            if (this is T extension)
                return extension;
            return default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            foreach (Product product in _products.all)
            {
                if (product.receipt != null && product.definition.type != ProductType.Consumable)
                    _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            if (callback != null)
                callback(true);
        }
    }
}
