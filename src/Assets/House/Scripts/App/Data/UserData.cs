/*
 * Holds the login name, password and remember flag, loading all three from PlayerPrefs on
 * construction. SaveLocal writes them back, and ClearIsRememberAndPassWord keeps the name but
 * drops the password. Token and DoMainId are only kept in memory.
 */
using UnityEngine;

namespace Assets.House.Scripts.App.Data {
    public class UserData {
        public string UserName;
        public string Password;
        public int isRemember;
        private const string UserNameKey = "UserNameKey";
        private const string PasswordKey = "PasswordKey";
        private const string RememberKey = "RememberKey";
        public string Token;
        public string DoMainId;

        public UserData() {
            UserName = PlayerPrefs.GetString(UserNameKey, string.Empty);
            Password = PlayerPrefs.GetString(PasswordKey, string.Empty);
            // With no stored flag the default is 1, so remembering stays on until
            // ClearIsRememberAndPassWord stores 0.
            isRemember = PlayerPrefs.GetInt(RememberKey, 1);
        }

        public void SaveLocal() {
            PlayerPrefs.SetString(UserNameKey, UserName);
            PlayerPrefs.SetString(PasswordKey, Password);
            // Stores 1 without reading isRemember, and leaves the field itself unchanged until the
            // next construction.
            PlayerPrefs.SetInt(RememberKey, 1);
        }

        public int GetIsRemember() {
            return isRemember;
        }

        /// <summary>
        /// A later UserData then starts with the saved name, an empty Password and isRemember 0.
        /// </summary>
        public void ClearIsRememberAndPassWord() {
            PlayerPrefs.SetString(UserNameKey, UserName);
            PlayerPrefs.SetInt(RememberKey, 0);
            PlayerPrefs.SetString(PasswordKey, string.Empty);
        }
    }
}
