// Stand-in for the AssetBundleManager component (Unity's asset bundle sample is not in the sources).
using UnityEngine;

/// <summary>The manager component; the project only adds it.</summary>
public class AssetBundleManager : MonoBehaviour
{
}
