// Stand-in for Prime31's Google in-app billing: prints what it is asked; it never takes a payment.
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        public static void consumeProduct(string sku)
        {
            Debug.Log("GoogleIAB: consumeProduct " + sku);
        }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("GoogleIAB: purchaseProduct " + sku + " asked; not paid (this billing stand-in never pays)");
        }
    }
}
