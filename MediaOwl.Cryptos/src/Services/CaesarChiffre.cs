using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace MediaOwl.Cryptos.Services
{
    [Export(typeof(CaesarChiffre))]
    public class CaesarChiffre
    {
        private const int Letters = 26;

        // Frequency of each letter a to z in English text, in tenths of a percent.
        private static readonly int[] EnglishFrequencies = { 82, 15, 28, 43, 127, 22, 20, 61, 70, 2, 8, 40, 24, 67, 75, 19, 1, 60, 63, 91, 28, 10, 24, 2, 20, 1 };

        public string Encrypt(string text, int rotation)
        {
            var result = new StringBuilder(text.Length);

            foreach (var c in text)
                result.Append(Rotate(c, rotation));

            return result.ToString();
        }

        public string Decrypt(string text, int rotation)
        {
            return Encrypt(text, -rotation);
        }

        /// <summary>
        /// Tries every rotation and returns the text decrypted by the one whose result reads most
        /// like English.
        /// </summary>
        public string Hack(string text)
        {
            return Enumerable.Range(0, Letters)
                .Select(rotation => Decrypt(text, rotation))
                .OrderByDescending(EnglishScore)
                .First();
        }

        private static char Rotate(char c, int rotation)
        {
            var first = char.IsLower(c) ? 'a' : 'A';
            if (c < first || c >= first + Letters)
                return c;

            // Any whole number works: the rotation wraps round the alphabet either way.
            return (char)(first + (((c - first + rotation) % Letters) + Letters) % Letters);
        }

        private static int EnglishScore(string text)
        {
            return text.Select(char.ToLowerInvariant).Where(c => c >= 'a' && c <= 'z').Sum(c => EnglishFrequencies[c - 'a']);
        }
    }
}
