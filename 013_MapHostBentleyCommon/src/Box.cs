/*
 * Holds two corner points and, optionally, two pixel corner points. Every property is read-only,
 * so the values are fixed by the constructor, and nothing checks that low lies below high.
 */
namespace Map.Host.Bentley.Common
{
    public class Box : IBox
    {
        private IPoint low, high, pixellow, pixelhigh;
        /// <summary>
        /// With this constructor PixelLow and PixelHigh stay null.
        /// </summary>
        public Box(IPoint low, IPoint high)
        {
            this.low = low;
            this.high = high;
        }
        public Box(IPoint low, IPoint high, IPoint pixellow, IPoint pixelhigh)
        {
            this.low = low;
            this.high = high;
            this.pixellow = pixellow;
            this.pixelhigh = pixelhigh;
        }

        public IPoint Low
        {
            get
            {
                return this.low;
            }
        }

        public IPoint High
        {
            get
            {
                return this.high;
            }
        }

        public IPoint PixelLow
        {
            get
            {
                return this.pixellow;
            }
        }

        public IPoint PixelHigh
        {
            get
            {
                return this.pixelhigh;
            }
        }


    }
}
