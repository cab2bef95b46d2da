/*
 * Inserts line breaks into text so each line fits bounds.Width at the given scale. Characters are
 * measured one at a time through a shared one-character buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
public static class WordWrapper
{
    /// <summary>
    /// Every measurement reuses this buffer, so calls must not run on several threads at once.
    /// </summary>
    static StringBuilder builder = new StringBuilder(" ");

    static Vector2 MeasureCharacter(this SpriteFont font, char character)
    {
        builder[0] = character;
        return font.MeasureString(builder);
    }

    public static char[] NewLine = new char[] { '\r', '\n' };

    public static string WrapWord(string alpha, SpriteFont font, Rectangle bounds,float scale)
    {
        StringBuilder message = new StringBuilder(alpha);
        StringBuilder text = new StringBuilder();
        int lastSpace = 0;
        float lineWidth = 0f;
        // lineWidth is the width of the current line. lineRollingWidth is the width since the last
        // space, that is, the word being built.
        float lineRollingWidth = 0f;
        float characterWidth = 0f;



        for (int currentIndex = 0; currentIndex < message.Length; ++currentIndex)
        {
            char currentCharacter = message[currentIndex];

            characterWidth = MeasureCharacter(font, currentCharacter).X * scale;

            lineWidth += characterWidth;
            lineRollingWidth += characterWidth;

            if ((currentCharacter == '\r') || (currentCharacter == '\n'))
            {
                lineRollingWidth = 0f;
                lineWidth = 0f;
            }
            else if (lineWidth > bounds.Width)
            {
                if (char.IsWhiteSpace(currentCharacter))
                {
                    // A space that overflows the line becomes the break and is not copied.
                    text.Append(NewLine);
                    lineWidth = 0f;
                    lineRollingWidth = 0f;

                    continue;
                }
                else if (lineRollingWidth < bounds.Width)
                {
                    text.Insert(lastSpace, NewLine);
                    text.Remove(lastSpace + NewLine.Length, 1);

                    lineWidth = lineRollingWidth;
                }
            }
            else
            {
                if (char.IsWhiteSpace(currentCharacter))
                {
                    lastSpace = text.Length;
                    lineRollingWidth = 0f;
                }
            }

           
            text.Append(currentCharacter);
        }


       
        return text.ToString();
    }
}
