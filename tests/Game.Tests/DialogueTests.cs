/*
 * Tests the text and emoji dialogue bubbles and the interactive prompt that opens them. Bubble
 * instantiates a bubble prefab and, when it has an EmojiMapper, gives it its prompt owner before
 * any phrase is set. Speaker creates a prompt for the Sherpa_Sorry phrase at X 100. Bubbles grow
 * and then type or reveal their content over time, can be skipped with a second ShowNextPhrase,
 * and remove themselves once complete.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host.Scenes;

namespace Game.Tests
{
    public class DialogueTests : EngineTest
    {
        private static T Bubble<T>(GameObject prefab, InteractiveDialoguePrompt owner) where T : IMapDialogue
        {
            GameObject bubble = Object.Instantiate(prefab);
            if (bubble.GetComponent<EmojiMapper>() != null)
                bubble.GetComponent<EmojiMapper>()._promptOwner = owner;
            return bubble.GetComponent<T>();
        }

        private static InteractiveDialoguePrompt Speaker() =>
            DialogueManager.GenerateInteractiveDialogue("Sherpa_Sorry", new Vector3(100f, 0f, 0f), 20f, null, new GameObject("speaker").transform, new Vector3(40f, 30f, 0f));

        [Fact]
        public void TheTextBubbleGrowsTypesSkipsAndShrinksAway()
        {
            Boot();
            var bubble = Bubble<DialogueMapper>(PrefabManager.instance._textDialogueBubble, null);
            Text text = (Text)Get(bubble, "_dialogueText");
            bubble.SetPhrase("Guard_CrystalSuitTalk");
            // An unknown key only logs a warning ending in the key, and the bubble keeps the
            // crystal suit phrase.
            bubble.SetPhrase("No_Such_Key");
            Assert.Contains(Log, l => l.type == LogType.Warning && l.message.EndsWith("No_Such_Key"));

            bubble.ShowNextPhrase();
            Seconds(0.2f);
            // At 0.2 seconds nothing is typed; at 0.45 the bubble is full size and has typed 2 to
            // 5 characters.
            Assert.Equal("", text.text);
            Seconds(0.25f);
            // Right of the flip line, the bubble faces left: mirrored at full size.
            Assert.Equal(new Vector3(-1f, 1f, 1f), bubble.transform.localScale);
            Assert.InRange(text.text.Length, 2, 5);
            // Assert.StartsWith takes the expected start first, so this checks that the typed text
            // is a start of the phrase.
            Assert.StartsWith(text.text, "The crystal suit");
            // A second ShowNextPhrase skips the typing and shows the whole phrase at once.
            bubble.ShowNextPhrase();
            Frames(1);
            // Wrapped at the text's width of 380, seven to a character: the break is typed in.
            Assert.Equal("The crystal suit keeps the thorns coming while you \nclimb. Use it well.", text.text);
            // Two lines, the widest 51 characters: the bubble is one line taller than the text.
            Assert.Equal(new Vector2(51 * 7f + 40f, 180f), ((Image)Get(bubble, "_bubbleSprite")).rectTransform.sizeDelta);
            Assert.Equal(new Vector2(51 * 7f + 20f, 120f), text.rectTransform.sizeDelta);

            Seconds(0.5f);
            // With no phrase left, ShowNextPhrase completes the bubble, which is destroyed within
            // 0.3 seconds.
            bubble.ShowNextPhrase();
            Assert.True(bubble.IsComplete);
            Seconds(0.3f);
            Assert.True(bubble == null);
        }

        [Fact]
        public void EmojiPhrasesShowOneImagePerRegisteredNameAndFillTheirPlaces()
        {
            Boot();
            var bubble = Bubble<DialogueMapper>(PrefabManager.instance._textDialogueBubble, null);
            bubble.SetPhrase("Tutorial_KillAllEnemies_Tip");
            // Of the six parameters, the unregistered name logs a warning and neither it nor the
            // empty one gets an image, leaving four. The bubble is still sized for five 64-wide
            // places beyond 56.
            bubble.SetParams("button_xbox", "dummy_target", "no_such_emoji", "", "dummy_flying", "dummy_target_x");
            bubble.ShowNextPhrase();
            Assert.Contains(Log, l => l.type == LogType.Warning && l.message.EndsWith("no_such_emoji"));
            Image[] emoji = ((RectTransform)Get(bubble, "_emojiRoot")).GetComponentsInChildren<Image>(true);
            Assert.Equal(new[] { "button_xbox", "dummy_target", "dummy_flying", "dummy_target_x" }, emoji.Select(i => i.sprite.name));
            Assert.Equal(56f + 5 * 64f, ((Image)Get(bubble, "_bubbleSprite")).rectTransform.sizeDelta.x);
            Seconds(0.37f);
            // 0.37 seconds after the phrase starts, two images have been revealed.
            Assert.Equal(2, emoji.Count(i => i.gameObject.activeSelf));
        }

        [Fact]
        public void TheEmojiBubbleRevealsItsSpritesAndSizesItselfToTheText()
        {
            Boot();
            var bubble = Bubble<EmojiMapper>(PrefabManager.instance._emojiDialogueBubble, Speaker());
            bubble.SetPhrase("Tutorial_KillAllEnemies_ClearedToLeave");
            bubble.ShowNextPhrase();
            tk2dSprite[] sprites = ((Transform)Get(bubble, "_emojiRoot")).GetComponentsInChildren<tk2dSprite>(true);
            Assert.Equal(new[] { "1f3af_x", "1f985_x", "1f44d" }, sprites.Select(s => s.CurrentSpriteName));
            // Three sprites at 80 each plus 48 give the bubble width. All start hidden, and two
            // show after 0.37 seconds.
            Assert.Equal(new Vector2(48f + 3 * 80f, 140f), ((tk2dSlicedSprite)Get(bubble, "_talkBubble")).dimensions);
            Assert.DoesNotContain(sprites, s => s.gameObject.activeSelf);
            Seconds(0.37f);
            Assert.Equal(2, sprites.Count(s => s.gameObject.activeSelf));
            Seconds(0.6f);

            bubble.SetPhrase("Sherpa_Sorry");
            bubble.ShowNextPhrase();
            Seconds(0.3f);
            // As with the text bubble, a second ShowNextPhrase skips to the full text.
            bubble.ShowNextPhrase();
            Frames(2);
            Assert.Equal("Sorry, the minerals stay at the camp.", ((TextMesh)Get(bubble, "_textMesh")).text);
            // The hidden text measures 37 characters of half a 1.3 unit font, scaled by ten, plus padding; one line keeps the least height.
            Assert.Equal(new Vector2(37 * 0.65f * 10f + 80f, 146f), ((tk2dSlicedSprite)Get(bubble, "_talkBubble")).dimensions);
        }

        [Fact]
        public void EmojiNamesAreTheTextBetweenPairsOfColons()
        {
            // Colons are paired from left to right, so text between a closing colon and the next
            // opening one is no name. An empty pair gives an empty name, and an unclosed colon
            // gives nothing.
            Assert.Equal(new[] { "smile", "", "wave" }, EmojiMapper.EmojiStringsForPhrase("hi :smile: there ::  :wave: :unclosed"));
        }

        [Fact]
        public void AConversationRunsOnceFromStartToCompleteByBallOrByCall()
        {
            Boot();
            InteractiveDialoguePrompt prompt = Speaker();
            int starts = 0, completes = 0;
            prompt.OnConversationStart += () => starts++;
            prompt.OnConversationComplete += () => completes++;
            // At X 200 the ball is 100 units from the prompt and Press starts nothing; at 110 it
            // is 10 away and starts the conversation.
            Ball.instance.transform.position = new Vector3(200f, 0f, 0f);
            Press();
            Assert.Equal(0, starts);

            Ball.instance.transform.position = new Vector3(110f, 0f, 0f);
            Press();
            Assert.Equal((1, 0), (starts, completes));
            Seconds(3f);
            // After three seconds one press ends it, and the complete event fires once.
            Press();
            Frames(1);
            Assert.Equal((1, 1), (starts, completes));
            Assert.False(prompt.InConversation);

            // StartDialogue runs the same conversation without the ball. With _useText set it
            // opens a text bubble, a DialogueMapper under the prompt.
            prompt._useText = true;
            prompt.StartDialogue();
            Assert.Equal(2, starts);
            Assert.NotNull(prompt.GetComponentInChildren<DialogueMapper>());
            Seconds(3f);
            Press();
            Frames(1);
            Assert.Equal((2, 2), (starts, completes));
        }
    }
}
