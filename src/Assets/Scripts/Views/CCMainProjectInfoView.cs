/*
 * Drives a modal dialog for creating or editing a project's contact details. showDialog copies a
 * GALSARENProjectCategoryInfo into the input fields and remembers whether it is an edit. The OK
 * handler checks the required fields, writes the field values back into the held info, renames its
 * data folder when an edited name changed, and then raises onOkButton. Cancel hides the dialog and
 * raises onCancelButton. removeAllDelegate clears both events so a caller can rebind them before
 * reusing the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Comm;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainProjectInfoView : strange.extensions.mediation.impl.View
    {
        public GameObject dialogBgGameObject;
        public GameObject projectInfoDialogGameObject;

        public GameObject titleTextGameObject;
        public GameObject nameInputFieldGameObject;
        public GameObject addressInputFieldGameObject;
        public GameObject telephoneInputFieldGameObject;
        public GameObject phoneInputFieldGameObject;
        public GameObject emailInputFieldGameObject;
        public GameObject faxInputFieldGameObject;
        public GameObject infoInputFieldGameObject;
        public GameObject messageTextGameObject;

        private GALSARENProjectCategoryInfo _projectCategoryInfo;
        private bool _isEdit = false;

        public delegate void okButtonEventHandler(GALSARENProjectCategoryInfo projectCategoryInfo, bool isEdit);
        public delegate void cancelButtonEventHandler();

        public event okButtonEventHandler onOkButton;
        public event cancelButtonEventHandler onCancelButton;

        internal void Init()
        {

        }

        // Use this for initialization
        void Start()
        {
            // The validation message starts hidden and is only shown by a failed OK click.
            messageTextGameObject.SetActive(false);
        }

        /// <summary>
        /// GetInvocationList returns a separate array, so unsubscribing inside the loop does not
        /// disturb the iteration, and afterwards both events are null.
        /// </summary>
        public void removeAllDelegate()
        {
            if (onOkButton != null)
            {
                Delegate[] delegates = onOkButton.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++)
                {
                    onOkButton -= delegates[i] as okButtonEventHandler;
                }
            }

            if (onCancelButton != null)
            {
                Delegate[] delegates = onCancelButton.GetInvocationList();
                for (int i = 0; i < delegates.Length; i++)
                {
                    onCancelButton -= delegates[i] as cancelButtonEventHandler;
                }
            }
        }

        /// <summary>
        /// The title and all seven fields are refreshed on each call, so values typed in an
        /// earlier, cancelled session do not linger.
        /// </summary>
        public void showDialog(string title, GALSARENProjectCategoryInfo projectCategoryInfo, bool isEdit)
        {
            _projectCategoryInfo = projectCategoryInfo;
            _isEdit = isEdit;

            dialogBgGameObject.SetActive(true);
            projectInfoDialogGameObject.SetActive(true);

            titleTextGameObject.GetComponent<Text>().text = title;
            nameInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.Name;
            addressInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.Address;
            telephoneInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.Telephone;
            phoneInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.phone;
            emailInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.email;
            faxInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.fax;
            infoInputFieldGameObject.GetComponent<InputField>().text = _projectCategoryInfo.otherInfo;

            // oldProjectName is set only for edits, and the folder move below reads it only when
            // _isEdit is true, so creating a project never touches it.
            if (isEdit)
            {
                oldProjectName = _projectCategoryInfo.Name;
            }
        }

        private string oldProjectName;
        public void onOkButtonClicked()
        {
            string name = nameInputFieldGameObject.GetComponent<InputField>().text;
            string address = addressInputFieldGameObject.GetComponent<InputField>().text;
            string telephone = telephoneInputFieldGameObject.GetComponent<InputField>().text;

            // Only name, address and telephone are required; phone, email, fax and other info may
            // be empty.
            if (name.Length > 0 &&
                address.Length > 0 &&
                telephone.Length > 0)
            {

                dialogBgGameObject.SetActive(false);
                projectInfoDialogGameObject.SetActive(false);

                _projectCategoryInfo.Name = name;
                _projectCategoryInfo.Address = address;
                _projectCategoryInfo.Telephone = telephone;
                _projectCategoryInfo.phone = phoneInputFieldGameObject.GetComponent<InputField>().text;
                _projectCategoryInfo.email = emailInputFieldGameObject.GetComponent<InputField>().text;
                _projectCategoryInfo.fax = faxInputFieldGameObject.GetComponent<InputField>().text;
                _projectCategoryInfo.otherInfo = infoInputFieldGameObject.GetComponent<InputField>().text;

                // The data folder is named from the project name plus its timestamp, for example
                // "Site_2020-01-05-14-30-00", so a changed name needs the folder moved. The old
                // name is rebuilt the same way as getSubDirName builds it.
                if (_isEdit && oldProjectName.CompareTo(_projectCategoryInfo.Name) != 0)
                {
                    string oldProjectCategoryName = string.Format("{0}_{1}", oldProjectName,
                        Convert.ToDateTime(_projectCategoryInfo.dateTime).ToString("yyyy-MM-dd-HH-mm-ss"));
                    string oldProjectDir = VirtualCCHelper.JsonFolderPath + "/" + oldProjectCategoryName + "/";
                    string newProjectDir = VirtualCCHelper.JsonFolderPath + "/" + _projectCategoryInfo.getSubDirName() + "/";
                    DirectoryInfo projectDirInfo = new DirectoryInfo(oldProjectDir);
                    // DirectoryInfo.MoveTo throws if newProjectDir already exists, which stops the
                    // OK handling before onOkButton is raised.
                    projectDirInfo.MoveTo(newProjectDir);
                }

                // The event fires after the folder has been moved, so handlers see the data
                // already under the new folder name.
                if (onOkButton != null)
                {
                    onOkButton(_projectCategoryInfo, _isEdit);
                }
            }
            else
            {
                // Unity's implicit bool conversion is false for an unassigned or destroyed
                // GameObject, and in that case showing the message is skipped.
                if (messageTextGameObject)
                {
                    messageTextGameObject.SetActive(true);
                }
                StartCoroutine(CloseMessage());
            }
        }

        /// <summary>
        /// Each failed click starts its own timer. Clicks at 0 and 1.5 seconds hide the message at
        /// 2 seconds, half a second after the second click.
        /// </summary>
        IEnumerator CloseMessage()
        {
            yield return new WaitForSeconds(2f);
            messageTextGameObject.SetActive(false);
        }

        /// <summary>
        /// Cancel leaves _projectCategoryInfo and oldProjectName as they were, and the next
        /// showDialog overwrites them.
        /// </summary>
        public void onCancelButtonClicked()
        {
            dialogBgGameObject.SetActive(false);
            projectInfoDialogGameObject.SetActive(false);

            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }
    }
}
