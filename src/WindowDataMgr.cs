/*
 * Drives a progress bar and percentage label toward ToProcess, which other code sets. The
 * displayed value rises by one per frame until it reaches that target.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowDataMgr: MonoBehaviour
{
    public Image processBar;
    public GameObject infoObject;

    Text info;

    private int _nowprocess;

    public int ToProcess;
    // Use this for initialization
    void Start()
    {
        _nowprocess = 0;
        ToProcess = 0;
        info = infoObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_nowprocess < ToProcess)
        {
            _nowprocess++;
        }

        // The value is read as a percentage: 50 gives a fillAmount of 0.5.
        processBar.fillAmount = _nowprocess / (float)100;
        info.text = "窗型加载进度：" + _nowprocess + "%";
    }
}
