/*
 * Offers two XOR transforms over strings: one with a caller-supplied integer key and one with a
 * fixed pad of digit characters built from primes. XOR with the same value twice restores the
 * input, so each Decrypt method simply calls its matching Encrypt.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace MediaOwl.Cryptos.Services
{
    [Export(typeof(XorChiffre))]
    public class XorChiffre 
    {
        public string Encrypt(string text, int key)
        {
            var result = new StringBuilder(text.Length);

            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                // The cast keeps only the low 16 bits of the XOR; for example 'A' (65) with key 3
                // gives 66, which is 'B'.
                c = (char)(c ^ key);
                result.Append(c);
            }

            return result.ToString();
        }

        public string Decrypt(string text, int key)
        {
            return Encrypt(text, key);
        }

        public string EncryptOneTimePad(string text)
        {
            var oneTimePad = GetOneTimePad(text.Length);
            // Each character is XORed with the pad character at the same index, and the pad has
            // exactly text.Length characters, so the indexes always line up.
            return text.Select((c, i) => (char)(c ^ oneTimePad[i]))
                .Aggregate(string.Empty, (current, c) => current + c);
        }

        public string DecryptOneTimePad(string text)
        {
            return EncryptOneTimePad(text);
        }

        private static string GetOneTimePad(int length)
        {
            var primeDigits = string.Empty;
            var nonPrime = new bool[501];
            for (int i = 0; i < nonPrime.Length; i++)
                nonPrime[i] = false;

            // Sieve of Eratosthenes: each unmarked i below 23 (the ceiling of the square root of
            // 500) marks i*i, i*(i+1) and so on, up to 500, as composite.
            for (int i = 2; i < System.Math.Ceiling(System.Math.Sqrt(500)); i++)
            {
                if (!nonPrime[i])
                {
                    int j = i;
                    while (j * i <= 500)
                    {
                        nonPrime[j * i] = true; 
                        j++;
                    }
                }
            }

            // Appends the decimal digits of every prime from 2 to 500, giving a string that starts
            // "2357111317".
            for (int i = 2; i < nonPrime.Length; i++)
            {
                if (!nonPrime[i])
                    primeDigits += i;
            }
            var result = string.Empty;
            var index = 0;

            // Repeats the digit string cyclically until it reaches the requested length, so the
            // pad depends only on the length; for example, length 5 gives "23571", and length 0
            // gives an empty pad.
            while (result.Length < length)
            {
                result += primeDigits[index];
                index++;
                if (index == primeDigits.Length)
                {
                    index = 0;
                }
            }
            
            return result;
        }
    }
}
