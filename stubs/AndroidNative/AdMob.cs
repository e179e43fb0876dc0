// Stand-in for the Android Native plug-in's AdMob banner and full-screen ad components: they
// print what a device would show.
using System;
using UnityEngine;

public class AndroidAdMobBanner : MonoBehaviour
{
    public void JalbeTor_ShowBanner() => Console.WriteLine("[ad] banner shown");
    public void Baner_Destroy() => Console.WriteLine("[ad] banner hidden");
}

public class AndroidAdMobBannerInterstitial : MonoBehaviour
{
    public void JalbeTor_ShowFullBanner() => Console.WriteLine("[ad] full-screen ad");
}
