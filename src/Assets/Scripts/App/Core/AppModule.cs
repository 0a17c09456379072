/*
 * Global data container reached through App.Data. GetIns lazily creates one AppModule, and its
 * constructor builds every data object except AddressData. GetUrlByName resolves a texture name
 * first in the material library and then in the custom texture lists.
 */
using Assets.House.Scripts.App.Data;
using Assets.Scripts.App.Core;
using Assets.Scripts.App.Data;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.App.Core
{
    public class AppModule
    {
        static AppModule _ins;

        public SettingData SettingData { get; set; }
        //素材库
        public MatData MatData { get; set; }
        //记录
        public RecordData RecordData { get; set; }
        //用户
        public UserData UserData { get; set; }
        //阳光房默认夹胶玻璃数据
        public SunHouseData SunHouseData { get; set; }
        //地址数据
        public AddressData AddressData { get; set; }

        /// <summary>
        /// The constructor does not create AddressData, so it stays null until something assigns
        /// it.
        /// </summary>
        public CustomerData CustomerData { get; set; }

        public CustomTextureData CustomTextureData { get; set; }

        //提交的临时窗户数据
        public WindowsTmpData WindowsTmpData { get; set; }

        public AppModule()
        {
            SettingData = new SettingData();
            MatData = new MatData();
            RecordData = new RecordData();
            UserData = new UserData();
            SunHouseData = new SunHouseData();
            CustomerData = new CustomerData();
            CustomTextureData = new CustomTextureData();
            WindowsTmpData = new WindowsTmpData();
        }

        /// <summary>
        /// Creates the instance on first call and returns that same instance on every call after.
        /// </summary>
        public static AppModule GetIns()
        {
            if (_ins == null)
            {
                _ins = new AppModule();
            }
            return _ins;
        }

        public string GetUrlByName(string name)
        {
            
            string url = MatData.GetUrlByName(name);
            // An empty string means not found. MatData.GetUrlByName must not return null, since
            // Equals is called on the result.
            if (url.Equals(string.Empty))
            {
                url = CustomTextureData.GetUrlByName(name);
            }
            // If both sources miss, an error is logged and string.Empty is still returned to the
            // caller.
            if (url.Equals(string.Empty))
            {
                Debug.LogError("url没找到" + name);
            }
           
            return url;
        }
    }
}
