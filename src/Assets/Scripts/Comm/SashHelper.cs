/*
 * Holds rectangle bounds fixed at construction and derives their midpoint on each read; LeafWidthM
 * and SashInfo are plain stored values with no checks.
 */
namespace Assets.Scripts.Comm
{
    public class SashHelper
    {
        private double minX = 0;
        private double minY = 0;
        private double maxX = 0;
        private double maxY = 0;

        private double leafWidthM = 0;
        private string sashInfo;

        public SashHelper( double minX, double minY, double maxX, double maxY )
        {
            this.minX = minX;
            this.minY = minY;
            this.maxX = maxX;
            this.maxY = maxY;
        }

        public Vector2d CenterPt
        {
            get
            {
                // Averages each axis: bounds (0,0)–(2,4) give (1,2).
                return 0.5 * new Vector2d( minX + maxX, minY + maxY );
            }
        }

        public double LeafWidthM
        {
            get
            {
                return leafWidthM;
            }
            set
            {
                leafWidthM = value;
            }
        }

        public string SashInfo
        {
            get
            {
                return sashInfo;
            }
            set
            {
                sashInfo = value;
            }
        }
    }
}
