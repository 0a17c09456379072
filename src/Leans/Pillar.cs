/*
 * Declares two empty classes, one of them a MonoBehaviour component.
 */
using UnityEngine;

namespace Leans
{
    public class ss
    {
        public ss()
        {
        }
    }

    public class Pillar : MonoBehaviour
    {
        public Pillar()
        {
        }
    }
}
