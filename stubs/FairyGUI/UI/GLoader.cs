// Stand-in for FairyGUI's GLoader (the FairyGUI plug-in isn't in the repository).
namespace FairyGUI
{
    /// <summary>Shows a picture: a URL (package item or file) or a texture given by code.</summary>
    public class GLoader : GObject
    {
        string _url;
        NTexture _texture;

        public GLoader()
        {
        }

        /// <summary>Setting a URL drops a texture given by code.</summary>
        public string url
        {
            get { return _url; }
            set
            {
                if (_url == value)
                    return;
                _url = value;
                _texture = null;
            }
        }

        public override string icon
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>Setting a texture drops the URL.</summary>
        public NTexture texture
        {
            get { return _texture; }
            set
            {
                _texture = value;
                _url = null;
            }
        }
    }
}
