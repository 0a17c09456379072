using UnityEngine;
using Assets.Scripts.Comm;
public class InitParaConfig : MonoBehaviour
{
    public Material profileMat; 
    public Material twoDMat;   
    public Material threeDMat;

    public Texture colorTex;
    void Start()
    {
        InitAnalysis();
        InitPara();
        InitMaterial();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F8))
        {
            PlayerPrefs.DeleteAll();
        }
    }
    private void InitAnalysis()
    {
        MtaService.SetDebugEnable(false);
        MtaService.SetCustomUserId("YOUR_MTA_CUSTOM_USER_ID");
        MtaService.SetStatSendStrategy(MtaService.MTAStatReportStrategy.INSTANT);
        string userAppKey = null;
#if  UNITY_IOS
        userAppKey = "YOUR_MTA_IOS_APP_KEY";
#elif  UNITY_ANDROID
        userAppKey = "YOUR_MTA_ANDROID_APP_KEY";
#endif
        MtaService.StartStatServiceWithAppKey(userAppKey);
        MtaService.TrackBeginPage("Enter_Login_ZenraVan");
    }

    private void InitPara()
    {
        if (VirtualCCHelper.ParaConfig != null)
        {
            VirtualCCHelper.ParaConfig.LoadWall = VirtualCCHelper.TransIntToBool(PlayerPrefs.GetInt("ParaConfigLoadWall", 0));
            VirtualCCHelper.ParaConfig.LoadLock = VirtualCCHelper.TransIntToBool(PlayerPrefs.GetInt("ParaConfigLoadLock", 0));
            VirtualCCHelper.ParaConfig.LoadGenTex = VirtualCCHelper.TransIntToBool(PlayerPrefs.GetInt("ParaConfigLoadGenTex", 0));
            VirtualCCHelper.ParaConfig.LoadSkyBox = VirtualCCHelper.TransIntToBool(PlayerPrefs.GetInt("ParaConfigLoadSkyBox", 1));
            VirtualCCHelper.ParaConfig.LeafDefaultOpenWay =(LeafOpenWay)PlayerPrefs.GetInt("ParaConfigLeafDefaultOpenWay", 7);
            VirtualCCHelper.ParaConfig.LoadDXF = VirtualCCHelper.TransIntToBool(PlayerPrefs.GetInt("ParaConfigLoadDXF", 0));
        }
    }

    private void InitMaterial()
    {
        twoDMat.mainTexture = colorTex;
        threeDMat.mainTexture = colorTex;
        profileMat.mainTexture = colorTex;
        VirtualCCHelper.ProfileMat = profileMat;
        VirtualCCHelper.TwoDMat = twoDMat;
        VirtualCCHelper.ThreeDMat = threeDMat;
    }
}
