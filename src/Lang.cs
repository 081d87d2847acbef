using System.Collections.Generic;
using NewLogic.config;
using UnityEngine;

namespace NewLogic.i18n {
    /// <summary>
    /// Translates the game's Chinese source strings into AppConfig's lang, from Resources/Lang/&lt;lang&gt;
    /// ("source=translation" lines). Text without an entry stays as it is.
    /// </summary>
    public class Lang {
        public static readonly Lang Instance = new Lang();

        private Dictionary<string, string> table;

        public string translate(string text) {
            if (table == null) {
                table = new Dictionary<string, string>();
                var asset = Resources.Load<TextAsset>("Lang/" + AppConfig.Instance.lang);
                foreach (var line in asset != null ? asset.text.Split('\n') : new string[0]) {
                    var entry = line.Split(new[] { '=' }, 2);
                    if (entry.Length == 2) table[entry[0]] = entry[1].Trim();
                }
            }
            string translated;
            return table.TryGetValue(text, out translated) ? translated : text;
        }
    }
}
