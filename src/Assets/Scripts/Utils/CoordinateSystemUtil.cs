/*
 * Declares an empty class with only a parameterless constructor.
 */
using Assets.Scripts.LanreRel.House;
using Sabresaurus.SabreCSG;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class CoordinateSystemUtil
    {
        public CoordinateSystemUtil()
        {
            
        }
    }
}
