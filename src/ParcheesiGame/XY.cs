/*
 * Integer coordinate pair with value equality: two XY objects with the same x and y are equal and
 * hash alike, so they match as dictionary keys.
 */
namespace ParcheesiGame {
    public class XY
    {
        private int x, y;

        public XY(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int X
        {
            get { return x; }
        }

        public int Y
        {
            get { return y; }
        }

        public override bool Equals(object obj)
        {
            XY o = obj as XY;
            if (o == null)
                return false;

            // == here compares references, because XY defines no operator.
            if (this == o)
                return true;

            return x == o.x && y == o.y;
        }

        public override int GetHashCode()
        {
            // Equal points get equal hashes; mirrored points such as 2,5 and 5,2 share a hash, and
            // Equals still tells them apart.
            return x ^ y;
        }

        public override string ToString()
        {
            return x + "," + y;
        }
    }
}
