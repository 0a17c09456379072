/*
 * Holds loading and editing options with defaults set in the constructor. By default only the
 * skybox loads, leaves open inward-left and bar adsorption is 0.2, while PressingLine keeps the
 * bool default of false.
 */
namespace Assets.Scripts.Comm
{
    public class ParaConfigStruct
    {
        public bool LoadWall;
        public bool LoadLock;
        public bool LoadGenTex;
        public bool LoadSkyBox;
        public bool LoadDXF;
        public LeafOpenWay LeafDefaultOpenWay;
        public bool PressingLine;
        public float BarAdsorptiveValue;
        //创建一个指定默认参数内容的构造函数
        public ParaConfigStruct()
        {
            LoadWall = false;
            LoadLock = false;
            LoadGenTex = false;
            LoadSkyBox = true;
            LeafDefaultOpenWay = LeafOpenWay.InwardLeft;
            LoadDXF = false;
            BarAdsorptiveValue = 0.2f;
        }
    }
}
