/*
 * Returns text with each character missing from the sprite font replaced by a space, keeping the
 * length; empty input gives an empty string.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Zap
{
    public class Helper
    {
        public static string CheckForChars(string text, SpriteFont font)
        {
            string result = "";
            for (int i = 0; i < text.Length; i++)
            {
                if (font.Characters.Contains(text[i]))
                    result += text[i];
                else
                    result += ' ' ;
            }
            return result;
        }
    }
}
