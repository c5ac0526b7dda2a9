// Stand-ins for the outside plug-ins: the car controller and its camera, the orbit camera rig, the
// analytics and the ads. None is the real plug-in: car physics, wall clipping, analytics and ads are not
// rebuilt; the ads and analytics only log what they would do.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour { }
public class RCC_ProtectCameraFromWallClip : MonoBehaviour { }
public class OrbitCamera : MonoBehaviour { }
public class CameraWallProtector : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    GameObject playerCar;

    public void SetPlayerCar(GameObject car) => playerCar = car;

    void Update()
    {
        if (playerCar) transform.position = playerCar.transform.position;
    }
}

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public void LogScreen(string title) => Debug.Log("(analytics) " + title);
}

namespace Demo.Scripts.Runtime
{
    public static class AddsCalling
    {
        public static void LoadFbInterstitial() => Debug.Log("(ad) interstitial loaded");
        public static void Pause() => Debug.Log("(ad) pause interstitial");
        public static void LevelCompleted() => Debug.Log("(ad) level completed interstitial");
        public static void RewardedVideo() => Debug.Log("(ad) rewarded video");
    }
}

namespace UnityEngine.Advertisements
{
    public class AdViewTest
    {
        public static readonly AdViewTest instance = new AdViewTest();
        public void Hidee() => Debug.Log("(ad) banner hidden");
    }
}
