/*
 * Shows a timed notice: showDialog turns on the background and dialog objects, sets the title and
 * content, and schedules hideDialog after showTime seconds. hideDialog turns both objects off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainNoticeView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject noticeDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject contentTextGameObject;

        internal void Init()
        {
        }

        public void showDialog(string title, string content, float showTime)
        {
            dialogBgGameObject.SetActive(true);
            noticeDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
            contentTextGameObject.GetComponent<Text>().text = content;
            // Invoke finds hideDialog by its string name, so renaming that method stops the notice
            // from closing automatically.
            Invoke("hideDialog", showTime);
        }
        public void hideDialog()
        {
            dialogBgGameObject.SetActive(false);
            noticeDialogGameObject.SetActive(false);
        }
    }
}
