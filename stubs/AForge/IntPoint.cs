// Stand-in for AForge.IntPoint (library not served): an integer point, as 089 uses it.
namespace AForge
{
    public struct IntPoint
    {
        public int X;
        public int Y;

        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return X + ", " + Y;
        }
    }
}
