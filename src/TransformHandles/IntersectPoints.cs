/*
 * Two small value types: a pair of points, and a square's four named corners readable by index.
 */
using UnityEngine;

namespace TransformHandles
{
   public  struct IntersectPoints
    {
        public Vector3 first;
        public Vector3 second;
    
        public IntersectPoints(Vector3 first,Vector3 second)
        {
            this.first = first;
            this.second = second;
        }
    }

    public  struct Square
    {
        public Vector3 bottomLeft;
        public Vector3 bottomRight;
        public Vector3 topLeft;
        public Vector3 topRight;

        /// <summary>
        /// Indices 0 to 3 give bottomLeft, bottomRight, topLeft, topRight; 4 returns bottomLeft
        /// again, and any other index returns Vector3.zero instead of throwing.
        /// </summary>
        public Vector3 this[int index]
        {
            get
            {
                switch(index)
                {
                    case 0 : return bottomLeft;
                    case 1 : return bottomRight;
                    case 2 : return topLeft;
                    case 3 : return topRight;
                    case 4 : return bottomLeft;
                    default : return Vector3.zero;
                }
            }
        }
    }

   

   
}
