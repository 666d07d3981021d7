// Billing stand-in (not a store): it knows no product unless a test registers one, and every
// purchase answers unpaid.
using System;
using System.Collections.Generic;

namespace Dorderel
{
    public class IAPManager
    {
        public class IAP
        {
            public string localizedPriceString;
            public int amount;
        }

        static IAPManager s_instance;
        readonly Dictionary<string, IAP> m_products = new Dictionary<string, IAP>();

        public static IAPManager Instance
        {
            get { return s_instance ?? (s_instance = new IAPManager()); }
        }

        /// <summary>For tests only: a product that the store would list.</summary>
        public void RegisterForTest(string productId, IAP product)
        {
            m_products[productId] = product;
        }

        public IAP GetIAP(string productId)
        {
            m_products.TryGetValue(productId, out IAP product);
            return product;
        }

        /// <summary>Asks the store to sell the product; the stand-in always answers unpaid.</summary>
        public void Purchase(string productId, Action<bool> onResult)
        {
            onResult(false);
        }
    }
}
