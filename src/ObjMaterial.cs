using Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// class to be used for matcap component
/// </summary>
internal struct ObjMaterial
{
    public string name;//name
    /// <summary>
    /// Unity Texture is a reference type, so copies of this struct share one texture object.
    /// </summary>
    public Texture mainTexture;//texture
}
