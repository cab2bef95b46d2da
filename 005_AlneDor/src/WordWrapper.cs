using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class WordWrapper
{
    /// <summary>
    /// One-character buffer reused by MeasureCharacter so each measurement allocates no new string;
    /// shared static state, so not safe across threads.
    /// </summary>
    private static StringBuilder builder = new StringBuilder(" ");

    /// <summary>
    /// Overwrites the buffer's single slot, so the width returned is for that one character alone.
    /// </summary>
    private static Vector2 MeasureCharacter(this SpriteFont font, char character)
    {
        builder[0] = character;
        return font.MeasureString(builder);
    }

    //word wraps the text to fit within the bounding rectangle when drawn with the specified font.
    public static string WrapWord(string alpha, SpriteFont font, Rectangle bounds, float scale)
    {
        StringBuilder str = new StringBuilder(alpha);    //string to work with
        StringBuilder output = new StringBuilder();      //String to output
        int lastSpaceIndex = -1;
        float longitud = 0, curLineLength = 0, size = 0;

        for (int i = 0; i < str.Length; ++i)
        {
            char c = str[i];
            size = MeasureCharacter(font, c).X * scale;
            longitud += size;    //Length of each row
            curLineLength += size;//Length of each new row

            // Explicit line breaks reset both counters instead of being checked against the width.
            if (c != '\r' && c != '\n')
            {
                // When line length exceed bounds.
                if (longitud > bounds.Width)
                {
                    // If the current character is white space.
                    // The line can now break.
                    if (Char.IsWhiteSpace(c))
                    {
                        // Jump a line
                        output.Append(NewLine);
                        lastSpaceIndex = -1;
                        longitud = 0;
                        curLineLength = 0;
                        continue;
                    }
                    else
                    {
                        // Turns the last recorded space into a line break by inserting NewLine
                        // there and removing the space that follows it; if no space was seen on this
                        // line, the break is placed before the current character instead.
                        if (lastSpaceIndex < 0)
                        {
                            // We didn't encounter any white spaces for a long perion of time, forcing the break.
                            output.Append(NewLine);
                            longitud = size;
                            curLineLength = size;
                        }
                        else
                        {
                            output.Insert(lastSpaceIndex, NewLine);
                            output.Remove(lastSpaceIndex + NewLine.Length, 1);
                            lastSpaceIndex = -1;

                            longitud = curLineLength;
                            curLineLength = 0;
                        }
                    }
                }
                else
                {
                    if (Char.IsWhiteSpace(c))
                    {
                        // Remembers where this space will sit in output, which is the position a
                        // later break rewrites.
                        lastSpaceIndex = output.Length;
                        curLineLength = 0;
                    }
                }
            }
            else
            {
                // Word has broken (probably.)
                // Reset values.
                curLineLength = 0;
                longitud = 0;
                lastSpaceIndex = -1;
            }

            output.Append(c);
        }
        return output.ToString();
    }

    public static char[] NewLine = { '\r', '\n' };
    public static string WrapText(SpriteFont font, string text, float max)
    {
        float width = 0;
        char[] parsed = text.ToCharArray();

        for (int i = 0; i < text.Length; i++)
        {
            // WE FIND THE NEW WIDTH
            Vector2 size = font.MeasureString(parsed[i].ToString());
            width += size.X;
            // IF THE FIRST CHARACTER IS \n OR \r, WE RESET OUR WIDTH
            if (parsed[i].Equals('\n') || parsed[i].Equals('\r')) width = 0;
            // IF WE HAVE FOUND A WIDTH BIGGER THAN MAX
            if (width > max)
            {
                // SEARCHING FOR THE SPACE CHARACTER
                int j = i;
                // Scans back from the overflowing character to the nearest space; j ends at -1
                // when none exists.
                while (j > -1 && !parsed[j].Equals(' '))
                {
                    j--;
                }
                // IF WE FOUND A SPACE, WE CAN BREAK THE WORD WITH \n
                if (j > 0)
                {
                    parsed[j] = '\n';
                    // The loop increments i afterwards, so measuring resumes two characters past
                    // the new break; width is reset regardless.
                    i = j + 1;
                }
                // RESET 
                width = 0;
            }
        }
        return new string(parsed);
    }
}
