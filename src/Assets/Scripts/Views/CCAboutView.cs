/*
 * Shows and hides an about dialog. showDialog activates the background object and the dialog
 * object together, and onCloseButtonClicked deactivates both.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Views
{
    public class CCAboutView : View
    {
        public GameObject dialogBgGameObject;
        public GameObject aboutDialogGameObject;

        internal void Init(){
        }

        public void showDialog(){
            dialogBgGameObject.SetActive(true);
            aboutDialogGameObject.SetActive(true);
        }

        public void onCloseButtonClicked(){
            dialogBgGameObject.SetActive(false); 
            aboutDialogGameObject.SetActive(false);
        }
    }
}
