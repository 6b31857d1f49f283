// Stand-in for Unity IAP (UnityEngine.Purchasing): the product types the game reads, a product
// with its definition, price metadata and receipt, and the collection a store controller holds.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        internal ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; internal set; }

        // Null until the store has taken payment for the product.
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }
    }

    public class ProductCollection
    {
        private readonly Product[] _all;

        internal ProductCollection(List<Product> products)
        {
            _all = products.ToArray();
        }

        public Product[] all
        {
            get { return _all; }
        }

        public Product WithID(string id)
        {
            foreach (Product product in _all)
            {
                if (product.definition.id == id)
                    return product;
            }
            return null;
        }
    }
}
