/*
 * Loads the BVCText text asset from Resources at startup into the static BVC string, which
 * SendToGoogle reads.
 */
using UnityEngine;

public static class ReadLoadBVC
{
    public static string BVC = "0";
    
    [RuntimeInitializeOnLoadMethod]
    static void LoadBVC()
    {
        TextAsset data = (TextAsset) Resources.Load("BVCText", typeof(TextAsset));
        // If the asset is missing, data is null and this throws, leaving BVC as "0".
        BVC = data.text;
        Debug.LogFormat("BVC: {0}", BVC);
    }
}
