/*
 * Loads the resource JSON files with Newtonsoft.Json into the program's classes and checks the
 * links the tabs rely on. These are surah and verse positions, word cards found by WordID, root,
 * lemma and etymon cards found by root Id, "sourate:verset" references pointing to existing
 * verses, absolute dictionary links and the letter index of roots. Lookups use Single, so a
 * missing or duplicated key fails as well as a wrong value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Coran_seul.Utilities;
using Newtonsoft.Json;
using Xunit;
using Object = Coran_seul.Utilities.Object;

namespace Coran_seul.Tests
{
    /// <summary>
    /// Les données de stubs/Resources, lues par les mêmes appels que le programme : un membre mal nommé laisse un onglet vide
    /// </summary>
    public class DonneesTests
    {
        /// <summary>
        /// Reads a file from the Resources folder beside the test assembly; a missing file or
        /// invalid JSON throws and fails the test.
        /// </summary>
        private static T Lire<T>(string fichier)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", fichier)));
        }

        /// <summary>
        /// Field initializers run for each test instance, so every test reads these three files
        /// afresh.
        /// </summary>
        private readonly Coran coran = Lire<Coran>("Coran-seul.json");
        private readonly List<WordCard> mots = Lire<List<WordCard>>("Coran-seul-mots.json");
        private readonly List<RacineCard> racines = Lire<List<RacineCard>>("racine.json");

        /// <summary>
        /// Splits "s:v" and looks for verse v in surah s; "1:7" checks Sourates[0] for a verse at
        /// position 7. A surah out of range or a non-number throws rather than returning false.
        /// </summary>
        private bool VersetExiste(string occurence)
        {
            string[] sv = occurence.Split(':');
            return coran.Sourates[int.Parse(sv[0]) - 1].Versets.Any(x => x.Position_ds_sourate == int.Parse(sv[1]));
        }

        [Fact]
        public void Coran_et_mots_remplissent_les_onglets_Coran_Verset_et_Mot()
        {
            Assert.Equal(114, coran.Sourates.Count);
            Assert.All(coran.Sourates, s => Assert.False(string.IsNullOrEmpty(s.Nom_phonetique)));
            // Positions must run from 1 to 114 in list order, which the index arithmetic of the
            // tabs assumes.
            Assert.Equal(Enumerable.Range(1, 114), coran.Sourates.Select(s => s.Position));

            Sourate fatiha = coran.Sourates[0];
            Assert.Equal(7, fatiha.Versets.Count);
            foreach (Verset verset in fatiha.Versets)
            {
                Assert.False(string.IsNullOrEmpty(verset.Text_arabe) || string.IsNullOrEmpty(verset.Text));
                foreach (WordInVerse mot in verset.WordInVerses)
                {
                    // Word positions are 1-based and follow list order.
                    Assert.Equal(verset.WordInVerses.IndexOf(mot) + 1, mot.PositionInVerse);
                    Assert.False(string.IsNullOrEmpty(mot.Arabic) || string.IsNullOrEmpty(mot.Translation) || string.IsNullOrEmpty(mot.Phonetic));

                    // UserControl_Mot_Tab : Mots.First(x => x.WordID == ...)
                    WordCard carte = mots.Single(x => x.WordID == mot.WordID);
                    // The card of each word must list the verse it sits in, e.g. "1:3" for the
                    // third verse.
                    Assert.Contains(fatiha.Position + ":" + verset.Position_ds_sourate, carte.Occurences);
                }
            }

            foreach (WordCard carte in mots)
            {
                Assert.False(string.IsNullOrEmpty(carte.Word) || string.IsNullOrEmpty(carte.Prononciation) || string.IsNullOrEmpty(carte.Décomposition) || string.IsNullOrEmpty(carte.Lemme));
                Assert.Contains("Radical :", carte.PréfixeEtRadicalEtSuffixe);
                // The second entry of each pair is the link and must be an absolute URI.
                Assert.All(carte.DictionnairesExternes, d => Assert.True(Uri.IsWellFormedUriString(d[1], UriKind.Absolute)));
                Assert.All(carte.Occurences, o => Assert.True(VersetExiste(o)));
            }
            // At least one card must have a root and the extra root fields, so the root path is
            // exercised.
            Assert.Contains(mots, x => x.RacineId != 0 && !string.IsNullOrEmpty(x.PrincipesActifs) && !string.IsNullOrEmpty(x.DictionnaireRacineMot));
        }

        [Fact]
        public void Chaque_racine_nommee_a_ses_fiches_racine_lemme_et_etymon()
        {
            List<RacineOccurence> formes = Lire<List<RacineOccurence>>("racine_occurence.json");
            List<LemmeCard> lemmes = Lire<List<LemmeCard>>("lemme.json");
            List<EtymonCard> etymons = Lire<List<EtymonCard>>("Etymon.json");

            foreach (WordCard mot in mots.Where(x => x.RacineId != 0))
            {
                RacineCard racine = racines.Single(x => x.Id == mot.RacineId);
                Assert.Equal(racine.Racine, mot.Racine);
                Assert.False(string.IsNullOrEmpty(racine.RacinePhonetic) || string.IsNullOrEmpty(racine.Definition));
                Assert.All(racine.Dictionnaires, d => Assert.True(Uri.IsWellFormedUriString(d[1], UriKind.Absolute)));
                Assert.All(racine.Occurences, o => Assert.True(VersetExiste(o)));
                // The root's occurrence entry must include this word's ID.
                Assert.Contains(mot.WordID, formes.Single(x => x.RacineId == racine.Id).MotsId);

                // UserControl_Mot_Tab.Run_Lemme_MouseDown : la lemme du mot est dans la fiche lemme de même Id que la racine
                LemmeCard lemmeCard = lemmes.Single(x => x.Id == racine.Id);
                Assert.Contains(lemmeCard.Lemmes, x => x.LemmeArabic == mot.Lemme);
                foreach (Object.Lemme_ lemme in lemmeCard.Lemmes)
                {
                    // Each lemma needs at least three dictionary links.
                    Assert.True(lemme.Dictionnaires.Count >= 3);
                    Assert.All(lemme.Dictionnaires, d => Assert.True(Uri.IsWellFormedUriString(d[1], UriKind.Absolute)));
                    // The first element of each Apparition list is its title, so only the rest are
                    // checked as references.
                    Assert.All(lemme.Apparition, a => Assert.All(a.Skip(1), o => Assert.True(VersetExiste(o))));
                }

                EtymonCard etymon = etymons.Single(x => x.RacineId == racine.Id);
                // Three treatments per root, each with at least one named type holding a fully
                // filled etymon.
                Assert.Equal(3, etymon.Traitements.Count);
                Assert.All(etymon.Traitements, t => Assert.Contains(t.RacineDeTypes, r => !string.IsNullOrEmpty(r.Type) && r.Etymons.Any(e => !string.IsNullOrEmpty(e.MatriceDeBase) && !string.IsNullOrEmpty(e.Arabe) && !string.IsNullOrEmpty(e.Definition))));
            }

            // ouverts par la barre d'outils
            Assert.Contains(racines, x => x.Id == 1);
            Assert.Contains(lemmes, x => x.Id == 1);
            Assert.Contains(etymons, x => x.RacineId == 1);
        }

        [Fact]
        public void Le_repertoire_range_chaque_racine_sous_sa_premiere_lettre()
        {
            List<RacineRepertoire> repertoire = Lire<List<RacineRepertoire>>("racine_repertoire.json");

            // alphabet de UserControl_RLE_Tab
            Assert.Equal("أبتثجحخدذرزسشصضطظعغفقكلمنهوي", new string(repertoire.Select(x => x.Lettre).ToArray()));
            foreach (RacineCard racine in racines)
            {
                // Racine[0] is the first character of the root. Single also requires the letters
                // to be unique, and the root must be listed under its letter.
                Assert.Contains(racine.Id, repertoire.Single(x => x.Lettre == racine.Racine[0]).RacineCards);
            }
        }
    }
}
