using UnityEngine;

/// <summary>
/// 显示dxf相关节点
/// </summary>
public class DXFMgr : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
