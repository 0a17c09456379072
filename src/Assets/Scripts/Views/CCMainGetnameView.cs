/*
 * Shows a modal dialog that asks for a name and reports the outcome through two events. showDialog
 * turns on the background and dialog objects and fills the title and the input with a default. The
 * OK and cancel click handlers hide both objects again, then raise onOkButton with the typed text
 * or raise onCancelButton. removeAllDelegate clears both events, so a caller can reuse the view
 * without earlier subscribers firing again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainGetnameView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject getnameDialogGameObject;
        public GameObject nameInputFieldGameObject;
        public GameObject titleTextGameObject;


        internal void Init()
        {
        }

        public delegate void okButtonEventHandler(string value);
        public event okButtonEventHandler onOkButton;
        public delegate void cancelButtonEventHandler();
        public event cancelButtonEventHandler onCancelButton;

        /// <summary>
        /// GetInvocationList returns an array, so removing each handler from the event does not
        /// disturb the loop; both events end up null.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                foreach (okButtonEventHandler handler in onOkButton.GetInvocationList())
                {
                    onOkButton -= handler;
                }
            }
            if (onCancelButton != null)
            {
                foreach (cancelButtonEventHandler handler in onCancelButton.GetInvocationList())
                {
                    onCancelButton -= handler;
                }
            }
        }

        public void showDialog(string title, string defaultValue)
        {
            dialogBgGameObject.SetActive(true);
            getnameDialogGameObject.SetActive(true);
            titleTextGameObject.GetComponent<Text>().text = title;
            nameInputFieldGameObject.GetComponent<InputField>().text = defaultValue;
        }

        public void onOkButtonClicked()
        {
            string name = nameInputFieldGameObject.GetComponent<InputField>().text;
            // An empty input leaves the dialog open and raises nothing, but a single space has
            // length 1 and counts as a name.
            if (name.Length > 0)
            {
                dialogBgGameObject.SetActive(false);
                getnameDialogGameObject.SetActive(false);
                if (onOkButton != null)
                {
                    onOkButton(nameInputFieldGameObject.GetComponent<InputField>().text);
                }
            }
        }

        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            getnameDialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
    }
}
