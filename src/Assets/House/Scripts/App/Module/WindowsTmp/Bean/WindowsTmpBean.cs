/*
 * A plain record of four public fields, with no logic or checks.
 */
namespace Assets.House.Scripts.App.Module.WindowsTmp.Bean
{
    public class WindowsTmpBean
    {
        public bool FromNet;
        public int VertexCount;
        public string  Name;
        public string ID;
    }
}
