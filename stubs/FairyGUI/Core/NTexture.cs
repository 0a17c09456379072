// Stand-in for FairyGUI's NTexture (the FairyGUI plug-in isn't in the repository).
using UnityEngine;

namespace FairyGUI
{
    /// <summary>A Unity texture as the UI shows it.</summary>
    public class NTexture
    {
        readonly Texture _nativeTexture;

        public NTexture(Texture texture)
        {
            _nativeTexture = texture;
        }

        public Texture nativeTexture
        {
            get { return _nativeTexture; }
        }
    }
}
