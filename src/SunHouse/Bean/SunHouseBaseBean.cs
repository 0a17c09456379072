/*
 * Gives every bean a new GUID string as its ID on construction.
 */
using System;

namespace SunHouse.Bean
{
    public class SunHouseBaseBean
    {
        public string ID;
        public SunHouseBaseBean()
        {
            ID = Guid.NewGuid().ToString();
        }
    }
}
