using System.Collections;
using UnityEngine;

public class LoadBalanceSettings : MonoBehaviour
{
    IEnumerator Start()
    {
        // Needs BalanceCentral.instance to already exist, so its Awake must have run first.
        WWW _www = new WWW(BalanceCentral.instance.DynamicBalanceURL);

        Debug.LogFormat("Dynamic Balance URL: {0}", BalanceCentral.instance.DynamicBalanceURL);
        Debug.LogFormat("<color=blue><b>waiting for response...</b></color>");

        // Waits over frames, so the game keeps running while the request is out.
        yield return _www;

        Debug.LogFormat("<color=blue><b>JSON downloaded...</b></color>");

        // A failed request or an empty response falls back to the cached file and then the
        // bundled copy. Only a successful, non-empty body is treated as new settings.
        if (!string.IsNullOrEmpty(_www.error) || _www.text.CompareTo(string.Empty) == 0)
        {
            BalanceCentral.instance.UseCurrentSettings();
            Debug.LogFormat("Dynamic Balance text equals zero");
        }
        else
        {
            BalanceCentral.instance.UseNewSettings(_www.text);
            Debug.LogFormat("Dynamic Balance text: {0}", _www.text);
        }
        _www.Dispose();
    }
}
