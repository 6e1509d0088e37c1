/*
 * Turns on _ZWrite for the renderer's material at index 12, replacing any _mat set in the
 * Inspector.
 */
using UnityEngine;

public class ZbufferFix : MonoBehaviour
{
    Renderer _renderer;
    [SerializeField] Material _mat;
    // Use this for initialization
    void Start()
    {
        _renderer = GetComponent<Renderer>();
        _mat = _renderer.materials[12];
        _mat.SetInt("_ZWrite", 1);
    }
}
