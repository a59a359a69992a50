using System;
using System.IO;
using ContamBase.nsElements;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// Moves the fields of one PRJ file section between memory and the file, so that a section's
    /// read and save can share one list of fields: reading, each call returns the value read;
    /// saving, it writes the value given and returns it.
    /// </summary>
    internal class clsPrjFields
    {
        private clsBribemexReader reader;
        private StreamWriter writer;
        private string section;

        public clsPrjFields(clsBribemexReader Reader, string Section)
        {
            reader = Reader;
            section = Section;
        }

        public clsPrjFields(StreamWriter Writer, string Section)
        {
            writer = Writer;
            section = Section;
        }

        public bool Saving { get { return writer != null; } }

        /// <summary>
        /// The count line that starts the section (and the column heading when saving).
        /// </summary>
        public int Start(int count, string heading)
        {
            if (writer == null)
            {
                return reader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of " + section, section);
            }
            writer.WriteLine("{0} ! {1}:", count, section);
            if (count > 0)
            {
                writer.WriteLine(heading);
            }
            return count;
        }

        /// <summary>
        /// The -999 line that ends the section.
        /// </summary>
        public void End()
        {
            if (writer != null)
            {
                writer.WriteLine(clsProject.UNK);
            }
            else if (reader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", section) != clsProject.UNK)
            {
                clsProject.MessagePasser.RaiseError(2, "PRJ read error in " + section);
            }
        }

        /// <summary>
        /// The element number that starts an element's first line.
        /// </summary>
        public void Number(int i)
        {
            if (writer != null)
            {
                writer.Write(i);
            }
            else if (reader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "element number", section) != i)
            {
                clsProject.MessagePasser.RaiseError(2, section + " number mis-match: " + i);
            }
        }

        /// <summary>
        /// The name that ends an element's first line, then the description line.
        /// </summary>
        public void Names(BaseElement element)
        {
            if (writer != null)
            {
                writer.WriteLine(" " + element.Name);
                writer.WriteLine(element.Description);
            }
            else
            {
                element.Name = reader.ReadString(clsBribemexReader.ReadTypes.nextword);
                element.Description = reader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
            }
        }

        public float F(float value)
        {
            if (writer == null)
            {
                return reader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "value", section);
            }
            writer.Write(" " + value.ToIG6String());
            return value;
        }

        public short S(short value)
        {
            if (writer == null)
            {
                return reader.ReadShort(clsBribemexReader.ReadTypes.nextword, "integer value", section);
            }
            writer.Write(" " + value);
            return value;
        }

        public string W(string word)
        {
            if (writer == null)
            {
                return reader.ReadString(clsBribemexReader.ReadTypes.nextword);
            }
            writer.Write(" " + word);
            return word;
        }

        /// <summary>
        /// Ends the line when saving; reading goes from word to word across lines.
        /// </summary>
        public void NL()
        {
            if (writer != null)
            {
                writer.WriteLine();
            }
        }
    }
}
