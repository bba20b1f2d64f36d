/*
 * Checks that RemoveArabicAccent drops vowel marks, shadda, sukun, superscript alif and tanwin
 * while keeping every letter.
 */
using Coran_seul.Utilities;
using Xunit;

namespace Coran_seul.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void RemoveArabicAccent_garde_les_lettres_et_retire_les_signes()
        {
            // fatha, kasra ; shadda, sukun, alif suscrit ; tanwin
            Assert.Equal("رحم", "رَحِمَ".RemoveArabicAccent());
            Assert.Equal("الرحمن", "الرَّحْمَٰنِ".RemoveArabicAccent());
            Assert.Equal("كتابا", "كِتَابًا".RemoveArabicAccent());
        }
    }
}
