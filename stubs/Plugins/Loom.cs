// Stand-in for the Loom main-thread helper script (the Unity-wiki snippet is not in the sources).
using UnityEngine;

/// <summary>The helper object the program starts; nothing queues work on it.</summary>
public class Loom : MonoBehaviour
{
    private static Loom current;

    /// <summary>Makes the one "Loom" object (kept across scene loads) if there is none yet.</summary>
    public static void Initialize()
    {
        if (current == null)
        {
            GameObject loomObject = new GameObject("Loom");
            current = loomObject.AddComponent<Loom>();
            DontDestroyOnLoad(loomObject);
        }
    }
}
