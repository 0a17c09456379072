/*
 * Holds a sky choice by name, defaulting to a grey solid colour; the copy constructor copies only
 * name, leaving index 0.
 */
namespace Assets.House.Scripts.App.Module.SunHouse.Bean
{
    public class SkyBean
    {
        public int index;
        public string name;
        public SkyBean()
        {
            name = "纯色--灰";
        }
        public SkyBean(SkyBean skyBean)
        {
            this.name = skyBean.name;
        }
        public SkyBean(string name)
        {
            this.name = name;
        }
    }
}
