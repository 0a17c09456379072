/*
 * Holds a two-dimensional point as a pair of double coordinates.
 */
namespace DXFReader

{
    public class P2D

    {

        public P2D()

        {

        }

        public double X { get; set; }

        public double Y { get; set; }

    }

}
