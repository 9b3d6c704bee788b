using System;
using System.IO;
using System.Xml.Serialization;

namespace Base
{
    /// <summary>
    /// Saves and loads an object as XML in a file of a folder under the data folder.
    /// </summary>
    public class Serializer
    {
        public void Serialize(object a_object, string a_folder, string a_file)
        {
            string folder = Path.Combine(Highscores2.Storage.DataFolder, a_folder);
            Directory.CreateDirectory(folder);
            using (FileStream stream = File.Create(Path.Combine(folder, a_file)))
            {
                new XmlSerializer(a_object.GetType()).Serialize(stream, a_object);
            }
        }

        /// <summary>
        /// Null when nothing is saved or the file cannot be read.
        /// </summary>
        public object Deserialize(Type a_type, string a_folder, string a_file)
        {
            string path = Path.Combine(Highscores2.Storage.DataFolder, a_folder, a_file);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    return new XmlSerializer(a_type).Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Record(e);
                return null;
            }
        }
    }
}
