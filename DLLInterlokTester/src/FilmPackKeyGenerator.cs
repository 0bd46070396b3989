/*
 * Converts an activation code into a key and back by swapping characters one at a time. The first
 * five characters and every '-' are copied unchanged, and each other character is replaced using
 * character-code arithmetic. FilmPackKeyFromActivationCode runs only when it is given the matching
 * magic string. It writes a marker into indices 1 and 2, which CouldBeFilmPackKey tests.
 * ActivationCodeFromFilmPackKey reads that marker to pick its rules and then resets it to "00".
 */
using System;
using System.Collections.Generic;

namespace DLLInterlokTester
{
    public class FilmPackKeyGenerator
    {
        public static string MAGIC_Key = "LANDEZA_FP_GEN_001";
        
        /// <summary>
        /// The input needs at least three characters, or indexing throws. It accepts what the
        /// encoder writes, '1' at index 2 and '1' or '2' at index 1, and rejects decoded codes,
        /// which carry '0' at index 1.
        /// </summary>
        public static bool CouldBeFilmPackKey(string inChars)
        {
            return (inChars[2] == '1' && inChars[1] != '0');
        }

        public static string FilmPackKeyFromActivationCode(string inChars, string magicString)
        {

            // Any other magic string makes the method return an empty string instead of a key.
            if (magicString != FilmPackKeyGenerator.MAGIC_Key) return "";
            bool isNumberContext = false;

            string result = "";

            // Because of ToUpper, letters always reach the odd branch as uppercase, which is why
            // that branch adds 32 to reach the lowercase range.
            string inCharsUp = inChars.ToUpper();
            int length = inCharsUp.Length;

            for (int i = 0; i < length; i++)
            {
                if (i <= 4 || inCharsUp[i] == '-')
                {
                    result += inCharsUp[i];
                    continue;
                }
                char outChar;

                if ((inCharsUp[i] >= 'A' && inCharsUp[i] <= 'Z') ||
                    (inCharsUp[i] >= 'a' && inCharsUp[i] <= 'z'))
                {
                    // Even letters map to uppercase, e.g. 'B' (66): (90-66)/2 = 12, plus 65 gives
                    // 'M'. Odd letters map to lowercase, e.g. 'E' (69): (121-101)/2 = 10, plus 97
                    // gives 'k'.
                    if (inCharsUp[i] % 2 == 0)
                    {
                        outChar = (char)((90 - inCharsUp[i]) / 2);
                        outChar = (char)(outChar + 65);
                        // The outputs 'O', 'I' and 'l' are written as the digits 2, 3 and 4, and
                        // the decoder maps them back before reversing the arithmetic.
                        if (outChar == 'O') outChar = '2';
                        if (outChar == 'I') outChar = '3';
                    }
                    else
                    {
                        outChar = (char)((121 - (inCharsUp[i] + 32)) / 2);
                        outChar = (char)(outChar + 97);
                        if (outChar == 'l') outChar = '4';
                    }
                }
                else
                {
                    // Any character here that is not a letter sets the flag for the whole key, and
                    // it ends up as the marker '1' at index 1.
                    isNumberContext = true;
                    char c = inCharsUp[i];
                    // Odd digits stay digits, e.g. '3' (51): (57-51)/2 = 3 gives '3'. Even digits
                    // become letters, e.g. '4' (52) gives 'E'. '8' gives 'I', which is written as
                    // 'Z', and '9' gives '0', which is written as 'X'.
                    if (inCharsUp[i] % 2 != 0)
                    {
                        outChar = (char)((57 - c) / 2);
                        outChar = (char)(outChar + 48);
                    }
                    else
                    {
                        outChar = (char)(65 + c - 48);
                    }
                    if (outChar == 'I') outChar = 'Z';
                    if (outChar == '0') outChar = 'X';
                }
                result += outChar;
            }
            // This overwrites two of the copied leading characters, index 2 with '1' and index 1
            // with the context marker, so the result needs at least three characters.
            result = result.Remove(2, 1);
            result = result.Insert(2, "1");
            result = result.Remove(1, 1);
            result = result.Insert(1, isNumberContext ? "1" : "2");

            return result;
        }
        public static string ActivationCodeFromFilmPackKey(string inChars)
        {

            int length = inChars.Length;

            string result = "";

            char controlChar = inChars[1];
            // The marker at index 1 selects one rule set for every character after index 4.
            bool isNumberContext = controlChar == '1';


            for (int i = 0; i < length; i++)
            {
                if (i <= 4 || inChars[i] == '-')
                {
                    result += inChars[i];
                    continue;
                }
                char outChar;

                outChar = inChars[i];
                if (!isNumberContext)
                {
                    if (outChar == '2') outChar = 'O';
                    if (outChar == '3') outChar = 'I';
                    if (outChar == '4') outChar = 'l';
                    // This inverts the encoder: 'M' gives 90-(12*2) = 66, which is 'B', and 'k'
                    // gives 89-(10*2) = 69, which is 'E'.
                    if (outChar >= 'A' && outChar <= 'Z')
                    {
                        outChar = (char)(90 - (outChar - 65) * 2);
                    }
                    else
                    {
                        outChar = (char)(89 - (outChar - 97) * 2);
                    }

                }
                else
                {
                    if (outChar == 'Z') outChar = 'I';
                    if (outChar == 'X') outChar = '0';
                    // 'E' gives 69-65+48 = 52, which is '4', and '3' gives 57-2*3 = 51, which is
                    // '3'.
                    if (outChar >= 'A' && outChar <= 'Z')
                    {
                        outChar = (char)(outChar - 65 + 48);
                    }
                    else
                    {
                        outChar = (char)(57 - 2 * (outChar - 48));
                    }

                }


                result += outChar;
            }
            // Resetting indices 1 and 2 to "00" makes a decoded code fail CouldBeFilmPackKey.
            result = result.Remove(1, 2);
            result = result.Insert(1, "00");
            return result;
        }
    }
}
