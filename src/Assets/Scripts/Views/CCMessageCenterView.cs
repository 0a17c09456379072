/*
 * Shows incoming messages in Unity UI. Each message is numbered, timestamped and shown in the
 * title for five seconds, and a copy of it is added as an instantiated item under ItemGroup. A
 * toggle button uses DOTween to scale the full panel between near zero and full size and switches
 * its label. Init must run before DoMessage or DoClick, because it creates the list, caches
 * components, loads the prefab and wires the button.
 */
using strange.extensions.mediation.impl;
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Views
{
    public class CCMessageCenterView : View
    {
        public GameObject TitleGameObject;
        public GameObject ItemGroup;
        public GameObject OpenButton;
        public GameObject MiniPanel;
        public GameObject FullPanel;
        List<string> MessageList;

        Text _titleText = null;
        UnityEngine.Object _messageItemPrefab = null;
        Button _openButton = null;
        Text _openButtonText = null;
        bool openFlga = false;

        internal void Init()
        {
            openFlga = false;
            MessageList = new List<string>();
            _titleText = TitleGameObject.GetComponentInChildren<Text>();
            _messageItemPrefab = Resources.Load("Prefab/UI/MessageItem", typeof(GameObject));

            _openButton = OpenButton.GetComponent<Button>();

            _openButtonText = OpenButton.GetComponentInChildren<Text>();
            _openButton.onClick.AddListener(DoClick);
            // Starts the full panel collapsed, to match openFlga being false.
            FullPanel.transform.DOScale(Vector3.one * 0.001f, 0.02f);
        }

        void DoClick()
        {
            openFlga = !openFlga;
            if (openFlga)
            {
                _openButtonText.text = "关闭";
                FullPanel.transform.DOScale(Vector3.one, 0.5f);
            }
            else
            {
                _openButtonText.text = "更多消息";
                FullPanel.transform.DOScale(Vector3.one * 0.001f, 0.5f);
            }

        }

        internal void DoMessage(string message)
        {
            // The number comes from the list count before the add, so the first message is "1."
            // and the third is "3.".
            string formatMessage = (MessageList.Count + 1) + ("." + message + "                 --- " + DateTime.Now.ToString());
            _titleText.text = formatMessage;
            MessageList.Add(formatMessage);
            GameObject item = Instantiate(_messageItemPrefab) as GameObject;
            // SetParent keeps the world transform by default, which can change the local scale
            // under a scaled parent, so the scale is reset to one.
            item.transform.SetParent(ItemGroup.transform);
            item.transform.localScale = Vector3.one;
            item.GetComponentInChildren<Text>().text = formatMessage;

            // Each call starts its own timer, so the title is cleared five seconds after each
            // message while the list and items stay.
            StartCoroutine(CloseTextMessage());
        }

        IEnumerator CloseTextMessage()
        {
            yield return new WaitForSeconds(5f);
            _titleText.text = string.Empty;
        }
    }
}
