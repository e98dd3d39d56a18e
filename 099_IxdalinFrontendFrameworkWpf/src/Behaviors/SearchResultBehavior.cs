/*
 * Highlights search words inside a TextBlock. Any change to ContentText, TextToSearch or
 * HighlightBackground rebuilds the inlines. The search text is split on spaces, and every
 * character covered by an occurrence of any word is marked. Consecutive characters with the same
 * mark become one inline, and the marked ones become Runs with the highlight background. For
 * example, content "Hello World" and search "o w" mark indices 4, 6 and 7, giving "Hell", "o", "
 * ", "Wo" and "rld".
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class SearchResultBehavior
    {
        public static readonly DependencyProperty TextToSearchProperty =
            DependencyProperty.RegisterAttached("TextToSearch", typeof(string),
                typeof(SearchResultBehavior), new PropertyMetadata(null, (d, e) => Update((TextBlock)d)));

        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.RegisterAttached("ContentText", typeof(string),
                typeof(SearchResultBehavior), new PropertyMetadata(null, (d, e) => Update((TextBlock)d)));

        public static readonly DependencyProperty HighlightBackgroundProperty =
            DependencyProperty.RegisterAttached("HighlightBackground", typeof(Brush),
                typeof(SearchResultBehavior), new PropertyMetadata(null, (d, e) => Update((TextBlock)d)));

        public static void SetTextToSearch(DependencyObject obj, string value)
        {
            obj?.SetValue(TextToSearchProperty, value);
        }

        public static string GetTextToSearch(DependencyObject obj)
        {
            return obj?.GetValue(TextToSearchProperty) as string;
        }

        public static void SetContentText(DependencyObject obj, string value)
        {
            obj?.SetValue(ContentTextProperty, value);
        }

        public static string GetContentText(DependencyObject obj)
        {
            return obj?.GetValue(ContentTextProperty) as string;
        }

        public static void SetHighlightBackground(DependencyObject obj, Brush value)
        {
            obj?.SetValue(HighlightBackgroundProperty, value);
        }

        public static Brush GetHighlightBackground(DependencyObject obj)
        {
            return obj?.GetValue(HighlightBackgroundProperty) as Brush;
        }

        private static void Update(TextBlock textBlock)
        {
            // The search words are matched against a lower-cased copy of the content, so matching
            // ignores case while the displayed text keeps its casing.
            string content = GetContentText(textBlock);
            string wordsToSearch = GetTextToSearch(textBlock)?.ToLower();
            textBlock.Inlines.Clear();

            // Blank content or a blank search falls back to plain Text.
            if (string.IsNullOrWhiteSpace(content) || string.IsNullOrWhiteSpace(wordsToSearch))
            {
                textBlock.Text = content;
                return;
            }

            // Repeated spaces produce empty entries, which are dropped here. An empty word matches
            // at every index with length zero, so the loop in GetCharacterMarks would not advance.
            string[] searchArray = wordsToSearch.Split(' ').Where(s => s.Length > 0).ToArray();
            var parts = SplitTextBySearch(content, searchArray);
            foreach ((string part, bool highlight) in parts)
            {
                if (highlight)
                {
                    textBlock.Inlines.Add(new Run { Text = part, Background = GetHighlightBackground(textBlock) });
                }
                else
                {
                    textBlock.Inlines.Add(part);
                }
            }
        }

        private static IEnumerable<(string content, bool isHighlighted)> SplitTextBySearch(string content, string[] wordsToSearch)
        {
            bool[] marked = GetCharacterMarks(content.ToLower(), wordsToSearch);

            int current = 0;
            // Each pass takes the longest stretch that shares the mark of its first character.
            while (current < content.Length)
            {
                bool highlighted = marked[current];
                int start = current;
                while (current < content.Length && marked[current] == highlighted)
                {
                    current++;
                }

                string part = content.Substring(start, current - start);
                yield return (part, highlighted);
            }
        }

        private static bool[] GetCharacterMarks(string text, string[] wordsToSearch)
        {
            bool[] marks = new bool[text.Length];
            foreach (string s in wordsToSearch)
            {
                int i = 0;
                while (i < text.Length)
                {
                    // Searching resumes after each match, so occurrences of one word do not
                    // overlap: "aa" in "aaa" marks only the first two characters.
                    int index = text.Substring(i).IndexOf(s);
                    if (index < 0)
                    {
                        break;
                    }

                    index += i;

                    for (int j = index; j < index + s.Length; j++)
                    {
                        // Marks from different words are combined, so overlapping words merge into
                        // one highlighted stretch.
                        marks[j] = true;
                    }

                    i = index + s.Length;
                }
            }

            return marks;
        }
    }
}
