using System.Linq;

namespace Coran_seul.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// Retire les voyelles et signes arabes (tanwin, harakat, shadda, sukun, alif suscrit) et garde les lettres
        /// </summary>
        public static string RemoveArabicAccent(this string text)
        {
            return new string(text.Where(c => (c < '\u064B' || c > '\u0652') && c != '\u0670').ToArray());
        }
    }
}
