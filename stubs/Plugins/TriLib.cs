// Stand-in for the TriLib model loader (AssetLoader, AssetLoaderOptions) and its BoneRelationship (the plug-in can't be had here; src/TriLib/Extras holds BoneRelationshipList).
using System;
using System.IO;
using UnityEngine;

namespace TriLib
{
    public class AssetLoaderOptions
    {
        public bool DontLoadCameras;
        public bool DontLoadLights;
        public bool DontLoadMaterials;

        public static AssetLoaderOptions CreateInstance()
        {
            return new AssetLoaderOptions();
        }
    }

    /// <summary>Model files (FBX and the like) cannot be read here: loading reports that as an error.</summary>
    public class AssetLoader : IDisposable
    {
        public GameObject LoadFromFile(string filename, AssetLoaderOptions options = null, GameObject wrapperGameObject = null)
        {
            if (!File.Exists(filename))
            {
                throw new FileNotFoundException("Model file not found", filename);
            }
            throw new NotSupportedException("Model files are not read by this build (TriLib stand-in): " + filename);
        }

        public void Dispose()
        {
        }
    }
}

namespace TriLib.Extras
{
    /// <summary>Links a humanoid avatar bone to a bone of the loaded skeleton.</summary>
    [Serializable]
    public class BoneRelationship
    {
        public string HumanBone;
        public string BoneName;
        public bool Optional;

        public BoneRelationship(string humanBone, string boneName, bool optional)
        {
            HumanBone = humanBone;
            BoneName = boneName;
            Optional = optional;
        }
    }
}
