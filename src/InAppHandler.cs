/// <summary>
/// Coin and cash packs. Quantities are ascending and line up index by index with their product
/// ids, as AdManager.showClosestOffer expects.
/// </summary>
public static class InAppHandler
{
    public static int[] CoinsQuantityArray = { 100, 500, 1200, 3000 };
    public static string[] CoinsInAppIDArray = { "coins_100", "coins_500", "coins_1200", "coins_3000" };

    public static int[] CashQuantityArray = { 1000, 5000, 12000, 30000 };
    public static string[] CashInAppIDArray = { "cash_1000", "cash_5000", "cash_12000", "cash_30000" };

    public static void showCustomInApp(string productId)
    {
        Prime31.GoogleIAB.purchaseProduct(productId);
    }
}
