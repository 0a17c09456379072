/*
 * Copies scene objects and settings from the inspector into static VirtualCCHelper fields during
 * Awake, so other components can read them from their Start onward. It also tweens the two
 * ancillary lines to a fixed position and closes the OSS API when the application quits.
 */
using DG.Tweening;

public class InitCC : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject EventSystemObject;
	public UnityEngine.GameObject UGUIObject;
	public UnityEngine.GameObject VAncillaryLineObject;
	public UnityEngine.GameObject HAncillaryLineObject;
	public System.Boolean IsSunHouse;

	private Zentanex.Unity.Communication.Client.HttpClient httpClient;
	private Assets.Scripts.Comm.OssApi ossApi;

	private void Awake ()
	{
		Assets.Scripts.Comm.VirtualCCHelper.eventSystem = this.EventSystemObject.GetComponent<UnityEngine.EventSystems.EventSystem>();
		Assets.Scripts.Comm.VirtualCCHelper.graphicRaycaster = this.UGUIObject.GetComponent<UnityEngine.UI.GraphicRaycaster>();
		Assets.Scripts.Comm.VirtualCCHelper.VAncillaryLine = this.VAncillaryLineObject;
		// Both singletons are fetched once; ossApi is kept so OnApplicationQuit can close it.
		this.httpClient = UnityCommunicationManager.CreateInstance().GetHttpClient();
		this.ossApi = Assets.Scripts.Comm.OssApi.GetInstance();
		if (Assets.Scripts.Comm.VirtualCCHelper.VAncillaryLine != null) {
			// Moves the line to x = -10 over 0.1 s. The null check covers an empty inspector slot.
			Assets.Scripts.Comm.VirtualCCHelper.VAncillaryLine.transform.DOMoveX (-10, 0.1f);
		}
		Assets.Scripts.Comm.VirtualCCHelper.HAncillaryLine = this.HAncillaryLineObject;
		if (Assets.Scripts.Comm.VirtualCCHelper.HAncillaryLine != null) {
			Assets.Scripts.Comm.VirtualCCHelper.HAncillaryLine.transform.DOMoveY (-10, 0.1f);
		}
		Assets.Scripts.Comm.VirtualCCHelper.IsSunHouse = this.IsSunHouse;
		if (Assets.Scripts.Comm.VirtualCCHelper.IsSunHouse) {
			// Only when IsSunHouse is set: port and export mode come from PlayerPrefs, defaulting
			// to "9527" and "obj" when the keys are absent. Otherwise ExportPort and ExportMode
			// keep their previous values.
			Assets.Scripts.Comm.VirtualCCHelper.ExportPort = UnityEngine.PlayerPrefs.GetString ("ParaPort", "9527");
			Assets.Scripts.Comm.VirtualCCHelper.ExportMode = UnityEngine.PlayerPrefs.GetString ("ParaExportMode", "obj");
		}
	}

	private void OnApplicationQuit ()
	{
		this.ossApi.CloseOSS ();
	}
}
