/*
 * Covers the credits data and the credits screen. The manager reads named sections from its JSON
 * asset, and the scroller lays those entries out as text rows and scrolls them. The end of the
 * first test shows that a manager activated later replaces CreditsManager.Instance and reads only
 * the sections in its own JSON.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class CreditsTests : EngineTest
    {
        [Fact]
        public void TheCreditsDataIsReadSectionBySectionInFileOrder()
        {
            Boot();
            CreditsManager credits = CreditsManager.Instance;
            Assert.Equal(new[] { "Developer One", "Developer Two", "Developer Three", "Developer Four" }, credits.GetDeveloperCredits().Select(c => c.name));
            Assert.Equal("Art and Animation", credits.GetDeveloperCredits()[1].role);
            Assert.Equal(new[] { "Sound Effects", "Mixing" }, credits.GetAudioAssistants().Select(c => c.role));
            Assert.All(new[] { credits.GetSpecialThanksSegments(), credits.GetEmojiOneAttribution(), credits.GetValveThanks(), credits.GetSonyThanks(),
                credits.GetNintendoThanks(), credits.GetTranslationThanks(), credits.GetAlphaThanks(), credits.GetInPersonThanks(), credits.GetPersonalThanks() },
                text => Assert.False(string.IsNullOrEmpty(text)));
            Assert.Equal("Tester One\nTester Two\nTester Three", credits.GetInPersonThanks());

            GameObject other = Make("other credits", null, typeof(CreditsManager));
            // This JSON has an unknown key, a two-entry Sony list and no other sections.
            Set(other.GetComponent<CreditsManager>(), "_creditsJSON", new TextAsset("{\"Extra\": 1, \"Sony\": [{\"text\": \"S\"}, {\"text\": \"later\"}]}"));
            Activate(other);
            // The Sony text is taken from the first entry. A missing section gives null for text
            // and an empty list for people, and the unknown key causes no failure.
            Assert.Equal("S", CreditsManager.Instance.GetSonyThanks());
            Assert.Null(CreditsManager.Instance.GetValveThanks());
            Assert.Empty(CreditsManager.Instance.GetDeveloperCredits());
        }

        [Fact]
        public void TheCreditsScreenLaysOutTheNamesAndScrolls()
        {
            Boot();
            CreditsScroller scroller = Object.FindObjectOfType<CreditsScroller>();
            Text[] Texts(string root) => ((RectTransform)Get(scroller, root)).GetComponentsInChildren<Text>();
            Assert.Equal(new[] { "Developer One", "Developer Two", "Developer Three", "Developer Four" }, Texts("_developerNameRoot").Select(t => t.text));
            // Name rows are right-aligned at size 42, and role rows are left-aligned.
            Assert.All(Texts("_developerNameRoot"), t => Assert.Equal((TextAnchor.MiddleRight, 42), (t.alignment, t.fontSize)));
            Assert.Equal(TextAnchor.MiddleLeft, Texts("_developerRoleRoot")[3].alignment);
            Assert.Equal(2, Texts("_audioAssistantsRoleRoot").Length);
            foreach (string root in new[] { "_specialThanksRoot", "_verySpecialThanksRoot", "_translationRoot", "_inPersonRoot", "_alphaRoot", "_personalRoot" })
                Assert.Equal(TextAnchor.MiddleCenter, Assert.Single(Texts(root)).alignment);
            Assert.Equal(new Vector2(900f, 4000f), Texts("_personalRoot")[0].rectTransform.sizeDelta);
            Assert.Equal(CreditsManager.Instance.GetEmojiOneAttribution(), ((Text)Get(scroller, "_emojiOneAttribution")).text);

            // Title screen spacing is 40 with a team block 1000 tall; otherwise it is 120 and
            // 2000.
            scroller.SetSpacingIfInTitleScreen(true);
            Assert.Equal((40f, 1000f), (((RectTransform)Get(scroller, "_developerNameRoot")).GetComponent<VerticalLayoutGroup>().spacing, ((RectTransform)Get(scroller, "_teamContentRoot")).sizeDelta.y));
            scroller.SetSpacingIfInTitleScreen(false);
            Assert.Equal((120f, 2000f), (((RectTransform)Get(scroller, "_developerRoleRoot")).GetComponent<VerticalLayoutGroup>().spacing, ((RectTransform)Get(scroller, "_teamContentRoot")).sizeDelta.y));

            // The offset is clamped to the last two arguments: -150 from 0 stays at 0, and 800
            // stops at 500.
            scroller.MoveCredits(-150f, 0f, 500f);
            Assert.Equal(0f, scroller.GetCreditsOffset());
            scroller.MoveCredits(800f, 0f, 500f);
            Assert.Equal(500f, scroller.GetCreditsOffset());

            scroller.ScrollCredits();
            // After 45 seconds the offset lies between 7000 and 7400. At 90.1 seconds it rests at
            // 14000 and scrolling is done.
            Seconds(45f);
            Assert.InRange(scroller.GetCreditsOffset(), 7000f, 7400f);
            Assert.False(scroller.DoneScrolling);
            Seconds(45.1f);
            Assert.Equal(14000f, scroller.GetCreditsOffset());
            Assert.True(scroller.DoneScrolling);
        }
    }
}
