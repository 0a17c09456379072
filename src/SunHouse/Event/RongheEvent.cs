/*
 * Carries two SunHouseLiangBean values, LshLiang and RshLiang, taken in that order from the
 * constructor's second and third arguments, so swapping the arguments swaps the fields.
 */
using SunHouse.Bean;
using SunHouse.View;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SunHouse.Event
{
    public class RongheEvent:BaseEvent
    {
        public enum Type
        {
            Ronghe
        }
        public SunHouseLiangBean LshLiang;
        public SunHouseLiangBean RshLiang;

        public RongheEvent(Enum type,SunHouseLiangBean lshLiang,SunHouseLiangBean rshLiang):base(type)
        {
            this.LshLiang = lshLiang;
            this.RshLiang = rshLiang;
        }
    }

}
