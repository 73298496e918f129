// Stand-in for the AdmobAd ad plug-in: a plain interstitial service that prints what it does.
using System;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;
    public void LoadInterstitialAd(bool isTesting) { Console.WriteLine("AdmobAd: loads an interstitial"); }
    public void ShowInterstitialAd() { Console.WriteLine("AdmobAd: shows an interstitial"); }
}
