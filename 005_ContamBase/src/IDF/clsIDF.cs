/*
 * Parses comma-separated, semicolon-terminated records from a text stream, where '!' or '\' starts
 * a comment that runs to the end of the line. ReadItem returns one trimmed value at a time, and
 * ReadIDDObject and ReadIDFObject each group those values into one record. The two file-level
 * readers loop until a record comes back empty, which marks the end of input. An IDD definition
 * list passed to ReadIDFFile is kept in IDDData and caps the number of values each IDF object may
 * carry, matched by the object's first token.
 */
using System.Collections.Generic;
using System.IO;

namespace ContamBase.IDF
{
    public class IDDField
    {
        public string field;
        public string note;
        public bool requiredfield;
        public string beginextensible;
        public string units;
        public string ipunits;
        public string unitsBasedOnField;
        public double minimum;
        public double minimumgt;
        public double maximum;
        public double maximumgt;
        public double fielddefault;
        public bool deprecated;
        public bool autosizable;
        public bool autocalculatable;
        public string type;
        public bool retaincase;
        public List<string> key;
        public List<string> objectlist;
        public string reference;
    }

    public class IDDFile
    {
        public List<IDDField> AFields;
        public List<IDDField> NFields;
        public string memo;
        public bool uniqueobject;
        public bool requiredobject;
        public int minfields;
        public bool obsolete;
        public int extensible;
        public bool beginextensible;
        public string format;
        public string referenceclassname;
    }

    public class IDFObject
    {
        public string Name;
        public List<string> Fields;

        public IDFObject()
        {
            Fields = new List<string>();
        }
    }

    public class IDFReader
    {
        private StreamReader Reader;
        private IList<IList<string>> IDDData;

        public IDFReader(StreamReader Reader)
        {
            this.Reader = Reader;
            IDDData = null;
        }

        /// <summary>
        /// Reads an item from the current IDF file: a single instance of a keyword
        /// or numerical value including quotes.
        /// </summary>
        /// <param name="endofobject">Should return true if this is the last
        /// item in the current object.</param>
        /// <returns>The first token in the object, or an empty string if no item
        /// was found in the object</returns>
        private string ReadItem(out bool? endofobject)
        {
            // Characters build up in item while CR and LF are dropped, so a value split across
            // lines is joined before Trim removes surrounding spaces.
            string item = "";
            while (true)
            {
                int t = Reader.Read();
                if (t == -1)
                {
                    // Null marks end of stream, as distinct from end of item (false) or end of
                    // object (true); callers loop only while the flag equals false, so null also
                    // ends their loops.
                    endofobject = null;
                    return item.Trim();
                }
                char c = (char)t;
                // A comment marker discards the rest of the line but keeps what item already
                // holds, so "abc ! note" followed by a newline and then "," yields "abc".
                if ((c == '!') || (c == '\\'))
                {
                    SkipComment();
                }
                else
                    if (c == ',')
                    {
                        endofobject = false;
                        return item.Trim();
                    }
                    else
                        if (c == ';')
                        {
                            endofobject = true;
                            return item.Trim();
                        }
                        else
                            if (c == '\r')
                            {
                            }
                            else
                                if (c == '\n')
                                {
                                }
                                else
                                    item += c;
            }
        }

        /// <summary>
        /// Reads input until the next newline character (\n).
        /// </summary>
        private void SkipComment()
        {
            while (true)
            {
                int t = Reader.Read();
                if (t == -1)
                    return;
                char c = (char)t;
                if (c == '\n')
                    return;
            }
        }

        /// <summary>
        /// Reads one item from the .IDD definition file.
        /// </summary>
        /// <returns>A list of strings, the first being the name of the item being defined and then a list of fields
        /// describing the definition.</returns>
        public IList<string> ReadIDDObject()
        {
            bool? eoo = false;
            List<string> ret = new List<string>();
            // Empty tokens are dropped, so "A,,B;" gives ["A","B"]; at end of stream the list can
            // be empty, which ReadIDDFile treats as the end.
            while (eoo == false)
            {
                string data = ReadItem(out eoo);
                if (data.Length > 0)
                    ret.Add(data);
            }
            return ret;
        }

        private IList<string> FindIDDData(string name)
        {
            foreach (IList<string> fields in this.IDDData)
            {
                if (fields[0] == name)
                    return fields;
            }
            return null;
        }

        public IDFObject ReadIDFObject()
        {
            bool? eoo = false;
            List<string> fields = null;
            string name = ReadItem(out eoo);

            // An empty first token ends reading, whether from end of stream or from a record that
            // starts with a separator; ReadIDFFile stops on the null.
            if (name.Length == 0)
                return null;

            IDFObject ret = new IDFObject();
            ret.Name = name;
            // The IDD entry holds the object name at position 0, so it permits fields.Count - 1
            // values; with definition ["Zone","A1","N1"], two values pass and a third throws.
            int index = 1;

            if (IDDData != null)
            {
                // FindIDDData returns the first entry whose name matches exactly, with case
                // counted; the cast needs entries to be List<string> instances.
                fields = (List<string>)FindIDDData(name);
            }

            while (eoo == false)
            {
                // Unlike ReadIDDObject, empty values are kept so positions stay aligned with the
                // definition, e.g. "Zone,,5;" gives ["", "5"].
                string val = ReadItem(out eoo);
                if (fields != null)
                {
                    if (index > fields.Count - 1)
                        throw new System.Exception("Too many fields in " + fields[0]);
                    ret.Fields.Add(val);
                    index++;
                }
                else
                    ret.Fields.Add(val);

            }

            return ret;
        }

        public IList<IDFObject> ReadIDFFile(IList<IList<string>> iddData)
        {
            // The definitions stay stored after this call, so any later ReadIDFObject on this
            // reader is also checked against them.
            this.IDDData = iddData;
            return ReadIDFFile();
        }

        public IList<IDFObject> ReadIDFFile()
        {
            List<IDFObject> ret = new List<IDFObject>();
            while (true)
            {
                IDFObject f = ReadIDFObject();
                if (f == null)
                    break;
                ret.Add(f);
            }
            return ret;
        }

        public IList<IList<string>> ReadIDDFile()
        {
            List<IList<string>> ret = new List<IList<string>>();
            while (true)
            {
                List<string> fields = (List<string>)(this.ReadIDDObject());
                // A record with no non-empty tokens stops reading, so a lone ";" partway through
                // the file ends the list there.
                if (fields.Count == 0)
                    break;

                ret.Add(fields);
            }
            return ret;
        }
    }
}
