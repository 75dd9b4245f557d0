/*
 * Holds the three settings the options dialog edits: dice animation, automatic next turn, and a
 * language code such as "en".
 */
namespace PocketPachisi
{
	public class Options {

        private bool autoNextTurn;
        private bool animateDices;
        private string language;

        public bool AnimateDices
        {
            get { return animateDices; }
            set { animateDices = value; }
        }

        public bool AutoNextTurn
        {
            get { return autoNextTurn; }
            set { autoNextTurn = value; }
        }

        public string Language
        {
            get { return language; }
            set { language = value; }
        }
	}
}
