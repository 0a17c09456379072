/*
 * Wraps the QGLoginView item of the QGLogin package. CreateInstance asks the package, which must
 * already be loaded, to build the item. ConstructFromXML then caches typed references to its
 * buttons, account and password inputs, logo bar and ad list. The custom children come out as
 * UILogoBar, UIBtnChangePwd, UILoginPwdInput and UILoginAccountInput only if those extensions are
 * registered before creation. Otherwise the casts below fail.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace QGLogin
{
      public class UIQGLoginView : GComponent
      {
            public GButton _btnRegister;
            public GButton _btnRember;
            public UILogoBar _logoBar;
            public UIBtnChangePwd _btnChangePwd;
            public GButton _btnHelp;
            public GButton _btnLogin;
            public UILoginPwdInput _pwd;
            public UILoginAccountInput _account;
            public GList _adList;
            public const string URL = "ui://dv0yoegar69t0";

            public static UIQGLoginView CreateInstance()
            {
                  return (UIQGLoginView)UIPackage.CreateObject("QGLogin", "QGLoginView");
            }

            public override void ConstructFromXML(XML xml)
            {
                  base.ConstructFromXML(xml);

                  // Children are read by display-list index, and indices 1, 2, 4 and 9 are not
                  // exposed. Adding or removing a child in the layout shifts every later index.
                  _btnRegister = (GButton)GetChildAt(0);
                  _btnRember = (GButton)GetChildAt(3);
                  _logoBar = (UILogoBar)GetChildAt(5);
                  _btnChangePwd = (UIBtnChangePwd)GetChildAt(6);
                  _btnHelp = (GButton)GetChildAt(7);
                  _btnLogin = (GButton)GetChildAt(8);
                  _pwd = (UILoginPwdInput)GetChildAt(10);
                  _account = (UILoginAccountInput)GetChildAt(11);
                  _adList = (GList)GetChildAt(12);
            }
      }
}
