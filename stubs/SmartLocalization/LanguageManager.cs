// Stand-in for SmartLocalization's LanguageManager: the texts of one language at a time, read from the
// key=value lines of Localization/<code>.txt beside the program. No art ships, so a texture is a blank one
// named by the language's value for its key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        public static readonly LanguageManager Instance = new LanguageManager();
        private Dictionary<string, string> texts;

        private LanguageManager()
        {
            ChangeLanguage("en");
        }

        // A language with no file leaves the current one.
        public void ChangeLanguage(string languageCode)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Localization", languageCode + ".txt");
            if (File.Exists(path))
            {
                texts = File.ReadLines(path).Where(l => l.Contains('=')).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
            }
        }

        public bool HasKey(string key)
        {
            return texts.ContainsKey(key);
        }

        public string GetTextValue(string key)
        {
            return texts.GetValueOrDefault(key);
        }

        public Texture GetTexture(string key)
        {
            return HasKey(key) ? new Texture { name = texts[key] } : null;
        }
    }
}
