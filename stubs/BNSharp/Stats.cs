// Stand-in for the BNSharp client library: a user's product and the statstring parsed from
// Battle.net's own layout (the product code reversed first, then the product's own fields).
using System;
using System.Collections.Generic;

namespace BNSharp.BattleNet
{
    public class Product
    {
        private static readonly Dictionary<string, string> names = new Dictionary<string, string>
        {
            { "DRTL", "Diablo" }, { "DSHR", "Diablo Shareware" }, { "SSHR", "Starcraft Shareware" },
            { "STAR", "Starcraft" }, { "SEXP", "Starcraft: Brood War" }, { "JSTR", "Starcraft Japanese" },
            { "W2BN", "Warcraft II: Battle.net Edition" }, { "D2DV", "Diablo II" },
            { "D2XP", "Diablo II: Lord of Destruction" }, { "WAR3", "Warcraft III: Reign of Chaos" },
            { "W3XP", "Warcraft III: The Frozen Throne" }
        };

        public Product(string productCode)
        {
            ProductCode = productCode;
            string name;
            Name = names.TryGetValue(productCode, out name) ? name : productCode;
        }

        public string ProductCode { get; private set; }
        public string Name { get; private set; }
    }
}

namespace BNSharp.BattleNet.Stats
{
    public class UserStats
    {
        protected readonly string[] Parts;

        protected UserStats(string literalText)
        {
            LiteralText = literalText;
            Parts = literalText.Split(' ');
            char[] code = Parts[0].ToCharArray();
            Array.Reverse(code);
            Product = new Product(new string(code));
        }

        public Product Product { get; private set; }
        public string LiteralText { get; private set; }

        public static UserStats Parse(string literalText)
        {
            switch (literalText.Length >= 4 ? literalText.Substring(0, 4) : literalText)
            {
                case "RATS": case "PXES": case "NB2W": case "LTRD": case "RHSD": case "RHSS": case "RTSJ":
                    return new StarcraftStats(literalText);
                case "3RAW": case "PX3W":
                    return new Warcraft3Stats(literalText);
                case "VD2D": case "PX2D":
                    return new Diablo2Stats(literalText);
                default:
                    return new UserStats(literalText);
            }
        }
    }

    public class StarcraftStats : UserStats
    {
        internal StarcraftStats(string literalText) : base(literalText) { }

        public int Wins
        {
            get
            {
                int wins;
                return Parts.Length > 3 && int.TryParse(Parts[3], out wins) ? wins : 0;
            }
        }
    }

    public class Warcraft3Stats : UserStats
    {
        internal Warcraft3Stats(string literalText) : base(literalText) { }

        // The icon field is reversed too: "1R3W" is W3, race R, tier 1.
        public string IconRace
        {
            get
            {
                switch (Parts.Length > 1 && Parts[1].Length == 4 ? Parts[1][1] : ' ')
                {
                    case 'H': return "Human";
                    case 'O': return "Orc";
                    case 'N': return "Night Elf";
                    case 'U': return "Undead";
                    case 'D': return "Tournament";
                    default: return "Random";
                }
            }
        }

        public int IconTier
        {
            get { return Parts.Length > 1 && Parts[1].Length == 4 && char.IsDigit(Parts[1][0]) ? Parts[1][0] - '0' : 1; }
        }

        public int Level
        {
            get
            {
                int level;
                return Parts.Length > 2 && int.TryParse(Parts[2], out level) ? level : 0;
            }
        }

        public string ClanTag
        {
            get
            {
                if (Parts.Length < 4)
                {
                    return null;
                }
                char[] tag = Parts[3].ToCharArray();
                Array.Reverse(tag);
                return new string(tag);
            }
        }
    }

    // An open (non-realm) character's statstring is the product code alone; a realm character's
    // is "<code><realm>,<name>,<data>". Only the realm and name are read from the latter.
    public class Diablo2Stats : UserStats
    {
        private readonly string[] realmFields;

        internal Diablo2Stats(string literalText) : base(literalText)
        {
            realmFields = literalText.Length > 4 ? literalText.Substring(4).Split(',') : new string[0];
        }

        public bool IsRealmCharacter { get { return realmFields.Length >= 2; } }
        public string CharacterName { get { return IsRealmCharacter ? realmFields[1] : null; } }
        /// <summary>
        /// Level, hardcore, ladder and class are fixed here (0, false, false, null) whatever the
        /// statstring holds, whereas BN# decodes them from the realm character data.
        /// </summary>
        public int Level { get { return 0; } }
        public bool IsHardcoreCharacter { get { return false; } }
        public bool IsLadderCharacter { get { return false; } }
        public bool IsExpansionCharacter { get { return Product.ProductCode == "D2XP"; } }
        public string CharacterClass { get { return null; } }
    }
}
