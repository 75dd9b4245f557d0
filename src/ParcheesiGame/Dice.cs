/*
 * Holds one die's face value and a disabled flag, and writes or reads them in binary. Load must
 * read the fields in the order Save writes them: a 32-bit int, then a bool.
 */
using System.IO;

namespace ParcheesiGame {
    public class Dice
    {
        private int value;
        private bool disabled;

        public Dice()
        {
        }

        public Dice(int value, bool disabled)
        {
            this.value = value;
            this.disabled = disabled;
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool IsDisabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        public override string ToString()
        {
            // Prints the value followed by "-" when disabled or "+" when usable; a disabled 5
            // prints "5-".
            return value + (disabled ? "-" : "+");
        }

        internal void Save(BinaryWriter w)
        {
            w.Write(value);
            w.Write(disabled);
        }

        internal static Dice Load(BinaryReader r)
        {
            Dice dice = new Dice();

            dice.value = r.ReadInt32();
            dice.disabled = r.ReadBoolean();
            
            return dice;
        }

    }
}
