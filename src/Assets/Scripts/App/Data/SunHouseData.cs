/*
 * Holds the current house and manages one cache file, cachehouse.json, under the house cache path.
 * CacheCur writes the current house's saved text there, and AutoCacheCur schedules that write
 * repeatedly. NeedRecoverCacheHouse reports whether the file exists, and ClearCacheHouse deletes
 * it.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using UnityEngine;

namespace Assets.Scripts.App.Data
{
    public class SunHouseData
    {
        public SunHouseBean CurSunHouse;

        public SunHouseData()
        {
        }

        public string CacheFullPath()
        {
            return PathManager.HouseCachePath() + "cachehouse.json";
        }

        public bool NeedRecoverCacheHouse()
        {
            return System.IO.File.Exists(CacheFullPath());
        }

        public SunHouseBean CreateHouse(string name = "未命名")
        {
            CurSunHouse = new SunHouseBean { Name = name };
            return CurSunHouse;
        }

        public bool NeedSave()
        {
            // With no current house there is nothing to save, so the answer is false.
            if (CurSunHouse == null) {
                return false;
            }

            return CurSunHouse.NeedSave();
        }

        public void CacheCur()
        {
            if (CurSunHouse != null) {
                var cacheName = CacheFullPath();
                // Overwrites the previous cache each time. The tip appears only while the
                // ShowCacheTip setting is on.
                System.IO.File.WriteAllText(cacheName, CurSunHouse.Save());
                if (Core.App.Data.SettingData.GetShowCacheTip()) {
                    Core.App.ShowMsg("已自动缓存");
                }
            }
        }

        public void AutoCacheCur(int seconds = 30)
        {
            // Converts seconds to milliseconds, so the default 30 becomes 30000.
            Core.App.Schedule.ScheduleForever(seconds * 1000, CacheCur);
        }

        public void ClearCacheHouse()
        {
            if (System.IO.File.Exists(CacheFullPath())) {
                System.IO.File.Delete(CacheFullPath());
            }
        }
    }
}
