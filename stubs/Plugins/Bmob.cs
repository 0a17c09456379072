// Stand-in for the Bmob cloud SDK's Bmob component (the SDK and its service can't be had here).
using UnityEngine;

/// <summary>The SDK's component; the project only adds it.</summary>
public class Bmob : MonoBehaviour
{
}
