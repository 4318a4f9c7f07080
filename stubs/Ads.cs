// Stand-in for the AppLift and AdBuddiz ad plug-ins: each ad shown prints a line.
using System;

namespace AppLift
{
    public class AdService
    {
        public void ShowInterstitial(bool skipCheck) { Console.WriteLine("AppLift: interstitial ad"); }
    }

    public static class AppBrain
    {
        static readonly AdService ads = new AdService();

        public static void Init() { }

        public static AdService GetAds() { return ads; }
    }
}

public static class AdBuddizBinding
{
    public static void ShowAd() { Console.WriteLine("AdBuddiz: ad"); }
}
