using UnityEngine;

public class LoadBalanceSettings : MonoBehaviour
{
    void Start()
    {
        // Needs BalanceCentral.instance to already exist, so its Awake must have run first.
        WWW _www = new WWW(BalanceCentral.instance.DynamicBalanceURL);

        Debug.LogFormat("Dynamic Balance URL: {0}", BalanceCentral.instance.DynamicBalanceURL);
        Debug.LogFormat("<color=blue><b>waiting for response...</b></color>");

        // Busy-waits on the main thread, which freezes the frame until the request finishes. A
        // stalled request never ends the loop.
        while (!_www.isDone)
        {
        }

        Debug.LogFormat("<color=blue><b>JSON downloaded...</b></color>");

        // An empty response, such as after a failed request, falls back to the cached file and
        // then the bundled copy. Any non-empty body, including an error page, is treated as new
        // settings and cached.
        if (_www.text.CompareTo(string.Empty) == 0)
        {
            BalanceCentral.instance.UseCurrentSettings();
            Debug.LogFormat("Dynamic Balance text equals zero");
        }
        else
        {
            BalanceCentral.instance.UseNewSettings(_www.text);
            Debug.LogFormat("Dynamic Balance text: {0}", _www.text);
        }
    }
}
