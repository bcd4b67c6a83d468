using UnityEngine;

/// <summary>
/// Gives the scenes the native banner's ad unit id.
/// </summary>
public class AdmobNative : MonoBehaviour
{
    public static AdmobNative data;

    public string nativeBannerID;

    void Awake()
    {
        data = this;
        nativeBannerID = "YOUR_NATIVE_BANNER_AD_UNIT_ID";
    }
}
