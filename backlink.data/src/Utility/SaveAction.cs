/*
 * Writes a list to its file, and reads it back, as XML; a file name without a folder lies in the
 * program's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace backlink.Utility
{
    public class SaveAction
    {
        public string getFileName { get; private set; }

        public static SaveAction getInstance(string fileName)
        {
            return new SaveAction { getFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName) };
        }

        public void save<T>(List<T> list)
        {
            using (FileStream fs = File.Create(getFileName))
            {
                new XmlSerializer(typeof(List<T>)).Serialize(fs, list);
            }
        }

        /// <summary>
        /// A file that is not there gives an empty list.
        /// </summary>
        public List<T> load<T>()
        {
            if (!File.Exists(getFileName))
            {
                return new List<T>();
            }
            using (FileStream fs = File.OpenRead(getFileName))
            {
                return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(fs);
            }
        }
    }
}
