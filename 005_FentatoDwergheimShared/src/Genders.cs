/*
 * Picks a random gender and supplies the matching English pronouns and verb forms for building
 * sentences about a character.
 */
using Fentato.Dwergheim.Models;
using System;

namespace Fentato.Dwergheim.Shared
{
    public static class Genders
    {
        /// <summary>
        /// Makes two separate draws. The first gives Female when it is at most 0.5, about half the
        /// time. Otherwise a second draw gives Male when it is at most 0.9, so overall about 45%
        /// are Male and 5% Nonbinary.
        /// </summary>
        public static Gender ChooseRandom(Random random)
        {
            if (random.NextDouble() <= 0.5)
            {
                return Gender.Female;
            }
            else if (random.NextDouble() <= 0.9)
            {
                return Gender.Male;
            }

            return Gender.Nonbinary;
        }

        public static string ObliquePersonalPronoun(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "him";
                case Gender.Female:
                    return "her";
                case Gender.Nonbinary:
                    return "them";
            }

            // Any Gender value not listed falls through to an empty string, and the helpers below
            // do the same.
            return "";
        }

        public static string NominitivePersonalPronoun(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "he";
                case Gender.Female:
                    return "she";
                case Gender.Nonbinary:
                    return "they";
            }

            return "";
        }

        public static string PossessivePronoun(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "his";
                case Gender.Female:
                    return "her";
                case Gender.Nonbinary:
                    return "their";
            }

            return "";
        }

        /// <summary>
        /// Uses the third-person singular for he and she, so "dig" becomes "digs", while Nonbinary
        /// keeps "dig" to agree with they.
        /// </summary>
        public static string RegularVerbForm(this Gender gender, string verbRoot)
        {
            switch (gender)
            {
                case Gender.Male:
                    return verbRoot + "s";
                case Gender.Female:
                    return verbRoot + "s";
                case Gender.Nonbinary:
                    return verbRoot;
            }

            return "";
        }

        /// <summary>
        /// Gives the form of "to be" that agrees with the pronoun: he is, she is, they are.
        /// </summary>
        public static string BeingForm(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "is";
                case Gender.Female:
                    return "is";
                case Gender.Nonbinary:
                    return "are";
            }

            return "";
        }
    }
}
