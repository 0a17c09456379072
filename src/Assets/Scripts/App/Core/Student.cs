/*
 * Age always returns the fixed value 10; no state is read or stored.
 */
using UnityEngine;

namespace Assets.Scripts.App.Core
{
    public class Student
    {
        public int Age()
        {
            return 10;
        }
    }
}
