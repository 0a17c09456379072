/*
 * A reusable confirm dialog. showDialog sets the title and content text and shows the background
 * and dialog objects. Either button hides both and then raises onOkButton or onCancelButton.
 * Subscribers stay attached between uses, and removeAllDelegate detaches every subscriber from
 * both events.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    public class CCMainConfirmView : View
    {
        public GameObject dialogBgGameObject;
        public GameObject confirmDialogGameObject;
        public GameObject titleTextGameObject;
        public GameObject contentTextGameObject;

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        public event okButtonEventHandler onOkButton;
        
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        public event cancelButtonEventHandler onCancelButton;
        
        internal void Init()
        {
           
        }

        public void removeAllDelegate()
        {
            if (this.onOkButton != null)
            {
                // GetInvocationList returns a separate array of subscribers, so removing them one
                // by one does not disturb the array being looped over.
                Delegate[] arr = this.onOkButton.GetInvocationList();
                for (var i = 0; i < arr.Length; i++)
                {
                    this.onOkButton -= arr[i] as okButtonEventHandler;
                }
            }

            if (this.onCancelButton != null)
            {
                Delegate[] arr = this.onCancelButton.GetInvocationList();
                for (var i = 0; i < arr.Length; i++)
                {
                    this.onCancelButton -= arr[i] as cancelButtonEventHandler;
                }
            }
        }
        
        public void showDialog(string title,string content){
            dialogBgGameObject.SetActive(true);
            confirmDialogGameObject.SetActive(true);

            titleTextGameObject.GetComponent<Text>().text = title;
            contentTextGameObject.GetComponent<Text>().text = content;

        }

        public void onOkButtonClicked(){
            // The dialog is hidden before the handler runs, so a handler that calls showDialog
            // again for a follow-up question leaves the new dialog visible.
            dialogBgGameObject.SetActive(false);
            confirmDialogGameObject.SetActive(false);   
            if (onOkButton != null)
            {
                onOkButton(); 
            }
        }

        public void onCancelButtonClicked(){
            dialogBgGameObject.SetActive(false);
            confirmDialogGameObject.SetActive(false);
            if (onCancelButton != null)
            {
                onCancelButton();
            }
        }

        public delegate void okButtonEventHandler();

        public delegate void cancelButtonEventHandler();

    }
}
