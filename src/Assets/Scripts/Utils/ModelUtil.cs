/*
 * Declares an internal class that has only an empty constructor.
 */
using Assets.House.Scripts.Utils;
using Assets.Scripts.Comm;
using FairyGUI;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class ModelUtil
    {
        public ModelUtil()
        {
            
        }
    }
}
