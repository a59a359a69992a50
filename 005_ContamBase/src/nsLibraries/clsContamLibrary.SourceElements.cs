/*
 * Reads and writes the library's source/sink elements section of the PRJ file, keeping
 * SourceElementList in file order so an element's 1-based number is its list index plus one.
 * Reading builds each element from its type name, then reads data values and unit codes for plain
 * elements. For super elements it only records their sub-element numbers, which are resolved to
 * elements once the whole list exists. Saving writes the same layout back, giving each sub-element
 * as its current position in the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// Contaminant source/sink elements of the library.
    /// </summary>
    public partial class clsContamLibrary
    {
        /// <summary>
        /// Gets the source/sink elements, in PRJ file order (element number - 1).
        /// </summary>
        public ObservableCollection<ITyped_Source> SourceElementList { get; } = new ObservableCollection<ITyped_Source>();

        public ITyped_Source GetSourceElementByNumber(int number)
        {
            // Converts the 1-based number to an index, so number 1 is item 0; a number outside
            // 1..Count makes the collection indexer throw.
            return SourceElementList[number - 1];
        }

        /// <returns>the 1-based number, 0 if there is none of that name</returns>
        public int GetSourceElementNumberByName(string name)
        {
            // IndexOf gives -1 when no name matches, so the result is 0; with duplicate names the
            // first wins. For names [a, b], "b" gives 1 + 1 = 2.
            return SourceElementList.Select(cse => cse.Name).ToList().IndexOf(name) + 1;
        }

        /// <summary>
        /// Reads the source/sink elements section of the PRJ file.
        /// </summary>
        public void cselmt_read(clsBribemexReader FileReader)
        {
            const string SectionName = "source/sink elements";
            // Holds each super element with its raw sub-element numbers until every element has
            // been read.
            var subElements = new Dictionary<Super_Source, int[]>();
            // Clearing makes a re-read replace the list rather than append to it.
            SourceElementList.Clear();
            int count = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of source/sink elements", SectionName);
            for (int nr = 1; nr <= count; nr++)
            {
                // A mismatch is only reported; the element is still stored at position nr.
                if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "element number", SectionName) != nr)
                {
                    clsProject.MessagePasser.RaiseError(2, "Source/sink element number mis-match: " + nr);
                }
                string spcsName = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                string typeName = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                int type = Simple_Source.csse_type(typeName);
                // An unknown type name ends the whole read, since the element's data layout cannot
                // be known.
                if (type < 0)
                {
                    throw new Exception("Unknown source/sink element type [" + typeName + "] of element " + nr + ".");
                }
                Simple_Source cse = Simple_Source.Create((enumSourceType)type);
                cse.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                cse.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                cse.Species = GetSpeciesByName(spcsName);
                if (cse is Super_Source super)
                {
                    //number of sub-elements, then their element numbers
                    int[] subs = new int[FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of sub-elements", SectionName)];
                    for (int j = 0; j < subs.Length; j++)
                    {
                        subs[j] = ReadIntegerNext(FileReader, "sub-element number", SectionName);
                    }
                    subElements.Add(super, subs);
                }
                else
                {
                    if (cse.Species == null)
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid species " + spcsName + ", source/sink element " + nr);
                    }
                    //data values, then their unit codes
                    float[] data = cse.Data;
                    short[] units = cse.DataUnits;
                    for (int j = 0; j < data.Length; j++)
                    {
                        // The first value starts a new line and the rest follow on that line.
                        data[j] = FileReader.ReadSingle(j == 0 ? clsBribemexReader.ReadTypes.firstwordnextline : clsBribemexReader.ReadTypes.nextword, "element data", SectionName);
                    }
                    for (int j = 0; j < units.Length; j++)
                    {
                        units[j] = ReadShortNext(FileReader, "element units", SectionName);
                    }
                    // The filled arrays are handed back through the setters, so the element stores
                    // them whatever its getters returned.
                    cse.Data = data;
                    cse.DataUnits = units;
                }
                SourceElementList.Add(cse);
            }
            //sub-elements may follow their super element in the list
            foreach (var super in subElements)
            {
                foreach (int sub in super.Value)
                {
                    // Numbers are checked against the element count of this section; an invalid
                    // one is reported and skipped.
                    if (sub < 1 || sub > count)
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid sub-element number, super element " + super.Key.Name);
                    }
                    else
                    {
                        super.Key.SubSourceList.Add(GetSourceElementByNumber(sub));
                    }
                }
            }
            CheckEndOfSection(FileReader, SectionName, "cselmt_read");
        }

        /// <summary>
        /// Writes the source/sink elements section of the PRJ file.
        /// </summary>
        public void cselmt_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! source/sink elements:", SourceElementList.Count);
            for (int nr = 1; nr <= SourceElementList.Count; nr++)
            {
                Simple_Source cse = (Simple_Source)SourceElementList[nr - 1];
                // A missing species is written as "-".
                SWriter.WriteLine("{0,3} {1} {2} {3}", nr, cse.Species == null ? "-" : cse.Species.Name, cse.csse_name, cse.Name);
                SWriter.WriteLine(cse.Description);
                if (cse is Super_Source super)
                {
                    // Each sub-element is written as its list position plus one, so the numbers
                    // follow any reordering of the list.
                    SWriter.WriteLine("  {0} {1}", super.SubSourceList.Count, string.Join(" ", super.SubSourceList.Select(sub => SourceElementList.IndexOf(sub) + 1)));
                }
                else
                {
                    // All data values then all unit codes go on one line, the order in which the
                    // reader takes them back.
                    SWriter.WriteLine("  " + string.Join(" ", cse.Data.Select(v => v.ToIG6String()).Concat(cse.DataUnits.Select(u => u.ToString()))));
                }
            }
            SWriter.WriteLine("{0}", clsProject.UNK);
        }
    }
}
