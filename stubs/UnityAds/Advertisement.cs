// Stand-in for the Unity Ads service: no ad server exists; always ready, and showing an ad prints a line naming the placement.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            System.Console.WriteLine("Ad shown: " + placementId);
        }
    }
}
