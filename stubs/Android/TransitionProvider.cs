// Stands in for the studio's Android provider shared between its games (Java com.renvonix.transition.TransitionProvider); records live in <persistentDataPath>/transition_provider.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace com.renvonix.transition
{
    public class TransitionProvider
    {
        static TransitionProvider provider;

        static string FilePath => Path.Combine(Application.persistentDataPath, "transition_provider.txt");

        public static TransitionProvider instance() => provider ?? (provider = new TransitionProvider());

        public void setContext(object context) { }

        public bool InsertGame(string pkg) => Store(pkg, "inserted", "true");
        public bool Level6Finished(string pkg) => Store(pkg, "finished", "true");
        public bool SaveFinishedGame(string pkg, string coins, string medals, string chest) => Store(pkg, "coins", coins, "medals", medals, "chest", chest);
        public bool FinishGame(string pkg, string amount) => Store(pkg, "finished", "true", "amount", amount);

        public string GetGame(string pkg) => Read().TryGetValue(pkg + "\tfinished", out string v) && v == "true" ? "true" : "false";

        static Dictionary<string, string> Read()
        {
            var records = new Dictionary<string, string>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t', 3);
                    if (p.Length == 3) records[p[0] + "\t" + p[1]] = p[2];
                }
            return records;
        }

        static bool Store(string pkg, params string[] fieldsAndValues)
        {
            Dictionary<string, string> records = Read();
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                records[pkg + "\t" + fieldsAndValues[i]] = fieldsAndValues[i + 1];
            File.WriteAllLines(FilePath, records.Select(r => r.Key + "\t" + r.Value));
            return true;
        }
    }
}
